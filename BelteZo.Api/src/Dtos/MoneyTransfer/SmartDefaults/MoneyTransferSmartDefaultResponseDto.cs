/*
 * Returns a suggested amount together with its type as a string.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer.SmartDefaults
{
    public class MoneyTransferSmartDefaultResponseDto
    {
        public TransactionAmountDto Amount { get; set; }
        public string Type { get; set; }
    }
}
