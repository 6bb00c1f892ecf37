/*
 * Input for a suggested send amount: user balance, beneficiary id, loyalty flag and whether money
 * transfer transactions already exist.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferSmartDefaultRequest
    {
        public decimal UserBalance { get; set; }

        public string BeneficiaryId { get; set; }

        public bool IsLoyalty { get; set; }

        public bool HasMoneyTransferTransactions { get; set; }
    }
}
