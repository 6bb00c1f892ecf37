/*
 * Reports a face match result: a verified flag, a message, the match percentage, whether that
 * percentage counts as ideal, and service reference values.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.EID
{
    [Preserve(AllMembers = true)]
    public class FaceMatchResponseDto
    {
        [JsonProperty("verified")]
        public bool Verified { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("matchPercentage")]
        public decimal MatchPercentage { get; set; }

        /// <summary>
        /// Set by the sender; nothing here compares MatchPercentage to a threshold.
        /// </summary>
        [JsonProperty("isIdealMatchPercentage")]
        public bool IsIdealMatchPercentage { get; set; }

        [JsonProperty("serviceReference")]
        public string ServiceReference { get; set; }

        [JsonProperty("serviceReferenceId")]
        public string ServiceReferenceId { get; set; }
    }
}
