/*
 * Request to add a mobile recharge beneficiary, made of the user id plus a nested details object.
 */
namespace BelteZo.Api.Dtos.MobileRecharge.Beneficiaries
{
    public class MobileRechargePostBeneficiaryDto
    {
        public string UserId
        {
            get; set;
        }

        public MobileRechargePostBeneficiaryDetailsDto Beneficiary {
            get;set;
        }
    }

    public class MobileRechargePostBeneficiaryDetailsDto
    {
        public string FullName
        {
            get; set;
        }

        public string PhoneNumber
        {
            get; set;
        }

        public string RechargeType
        {
            get; set;
        }

        
        /// <summary>
        /// Only this member has an explicit key: CountryCode2 travels as "countryCode", while the
        /// other members use their property names.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("countryCode")]
        public string CountryCode2
        {
            get; set;
        }

        public string SelectedProviderCode
        {
            get; set;
        }
    }
}
