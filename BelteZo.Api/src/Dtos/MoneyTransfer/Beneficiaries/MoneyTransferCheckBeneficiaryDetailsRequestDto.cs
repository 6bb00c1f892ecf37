/*
 * Check request carrying the user, the country, the first and last names, the transfer method and
 * the account number.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferCheckBeneficiaryDetailsRequestDto
    {
        public string UserId {
            get;
            set;
        }

        /// <summary>
        /// With no JsonProperty, the key is "CountryCode2" unless a naming resolver changes it,
        /// unlike the "country" key used by the other beneficiary DTOs.
        /// </summary>
        public string CountryCode2 {
            get;
            set;
        }

        public string FirstName {
            get;
            set;
        }

        public string LastName {
            get;
            set;
        }

        public string TransferMethod {
            get;
            set;
        }

        public string AccountNumber {
            get;
            set;
        }
    }
}
