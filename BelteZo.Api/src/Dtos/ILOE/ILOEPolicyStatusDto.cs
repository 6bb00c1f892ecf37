/*
 * Status banner for a policy: title, description, a priority kept as a string, and renewal
 * details.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.ILOE
{
    public class ILOEPolicyStatusDto
    {
        /// <summary>
        /// The C# names carry a Policy prefix that the keys "title" and "description" lack.
        /// </summary>
        [JsonProperty("title")]
        public string PolicyTitle { get; set; }

        [JsonProperty("description")]
        public string PolicyDescription { get; set; }

        [JsonProperty("priority")]
        public string Priority { get; set; }

        [JsonProperty("renewalInfo")]
        public ILOERenewalInfoDto PolicyRenewalInfo { get; set; }
    }
}
