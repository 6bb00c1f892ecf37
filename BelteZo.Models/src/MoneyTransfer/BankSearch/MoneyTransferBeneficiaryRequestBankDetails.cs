/*
 * Holds the bank choice and account number sent in a beneficiary request.
 */
namespace BelteZo.Models.MoneyTransfer.BankSearch
{
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferBeneficiaryRequestBankDetails
    {
        public int BankId { get; set; }
        
        /// <summary>
        /// Nullable, so a request can leave the branch unset, pairing with
        /// MoneyTransferBank.RequiresBranch.
        /// </summary>
        public int? BranchId { get; set; }

        public string AccountNumber { get; set; }
    }
}
