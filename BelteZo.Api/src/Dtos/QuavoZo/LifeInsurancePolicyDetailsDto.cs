/*
 * Describes a life insurance policy: holder, number, active flag, claim amount and nominee
 * details.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class LifeInsurancePolicyDetailsDto
    {
        [JsonProperty("policyHolderName")]
        public string PolicyHolderName { get; set; }

        [JsonProperty("policyNumber")]
        public string PolicyNumber { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        /// <summary>
        /// The claim amount is a string, not a number, so it is not parsed here.
        /// </summary>
        [JsonProperty("claimAmount")]
        public string ClaimAmount { get; set; }

        [JsonProperty("nomineeDetails")]
        public NomineeDetailsDto NomineeDetails { get; set; }
    }
}
