/*
 * Rating that a user submits for a named feature, with an int score and free-text comments.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.InAppRating
{
    [Preserve(AllMembers = true)]
    public class RatingRequestDto
    {
        [JsonProperty("featureName")]
        public string FeatureName { get; set; }

        [JsonProperty("value")]
        public int Value { get; set; }

        [JsonProperty("comments")]
        public string Comments { get; set; }
        /// <summary>
        /// The attribute still binds to ShowedStoreRating despite the blank line after it.
        /// </summary>
        [JsonProperty("showedStoreRating")]

        public bool ShowedStoreRating { get; set; }
    }
}
