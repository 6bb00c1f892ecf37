/*
 * Bank details of a money transfer beneficiary, given as names and codes rather than the ids used
 * by MoneyTransferBeneficiaryRequestBankDetailsDto.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferBeneficiaryBankDetailsDto
    {
        public string BankName {
            get;
            set;
        }

        public string BankBranchName {
            get;
            set;
        }

        public string Address1 {
            get;
            set;
        }

        public string Address2 {
            get;
            set;
        }

        public string BankCode {
            get;
            set;
        }

        public string BankBranchCode {
            get;
            set;
        }

        public string AccountNumber {
            get;
            set;
        }
        /// <summary>
        /// False when absent; nothing here ties it to whether BankBranchName or BankBranchCode is
        /// set.
        /// </summary>
        public bool IsBranchSelected {
            get;
            set;
        }
    }
}
