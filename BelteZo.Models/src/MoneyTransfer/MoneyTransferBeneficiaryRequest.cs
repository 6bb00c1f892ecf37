/*
 * Request body for adding a beneficiary: user id, transfer method, reason id, personal details and
 * bank details.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using BelteZo.Models.Attributes;
    using BelteZo.Models.MoneyTransfer.BankSearch;

    [Preserve(AllMembers = true)]
    public class MoneyTransferBeneficiaryRequest
    {
        public string UserId { get; set; }

        public string TransferMethod { get; set; }

        /// <summary>
        /// A plain int, so a reason that is never set reads as 0.
        /// </summary>
        public int ReasonId { get; set; }

        public MoneyTransferBeneficiaryPersonalDetails PersonalDetails { get; set; }

        public MoneyTransferBeneficiaryRequestBankDetails BankDetails { get; set; }
    }
}
