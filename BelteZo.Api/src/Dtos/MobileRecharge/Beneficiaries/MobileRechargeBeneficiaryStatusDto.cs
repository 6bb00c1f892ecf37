/*
 * Flag read from "requiresBeneficiaryModification" under a different C# name; false when the key
 * is absent.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MobileRecharge.Beneficiaries
{
    public class MobileRechargeBeneficiaryStatusDto
    {
        [JsonProperty("requiresBeneficiaryModification")]
        public bool IsBeneficiaryUpdateRequired {
            get;set;
        }
    }
}
