/*
 * Request to create a money transfer beneficiary, sending personal "beneficiary" details and
 * "bankDetails" under explicit camelCase keys.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferBeneficiaryRequestDto
    {
        [Newtonsoft.Json.JsonProperty("userId")]
        public string UserId {
            get;
            set;
        }

        [Newtonsoft.Json.JsonProperty("transferMethod")]
        public string TransferMethod {
            get;
            set;
        }

        [Newtonsoft.Json.JsonProperty("beneficiary")]
        public MoneyTransferBeneficiaryPersonalDetailsDto BeneficiaryDetails {
            get;
            set;
        }

        /// <summary>
        /// Uses the id-based bank type, not MoneyTransferBeneficiaryBankDetailsDto.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bankDetails")]
        public MoneyTransferBeneficiaryRequestBankDetailsDto BankDetails {
            get;
            set;
        }

        /// <summary>
        /// An int that defaults to 0 when not set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reasonId")]
        public int ReasonId {
            get;
            set;
        }

    }
}
