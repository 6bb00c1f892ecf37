/*
 * A suggested send amount and its type string.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using BelteZo.Models.Api;

    public class MoneyTransferSmartDefaultResponse
    {
        public TransactionAmount Amount { get; set; }

        public string Type { get; set; }
    }
}
