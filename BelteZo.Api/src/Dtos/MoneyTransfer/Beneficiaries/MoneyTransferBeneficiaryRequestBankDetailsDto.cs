/*
 * Bank part of a beneficiary request, naming the bank and the branch by id.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferBeneficiaryRequestBankDetailsDto
    {
        public int BankId
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a request may name a bank without a branch, whereas BankId has no such
        /// option and defaults to 0.
        /// </summary>
        public int? BranchId
        {
            get;
            set;
        }

        public string AccountNumber
        {
            get;
            set;
        }
    }
}
