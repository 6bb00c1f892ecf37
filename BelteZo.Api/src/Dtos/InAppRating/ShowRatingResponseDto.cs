/*
 * Server answer on whether the app may show its own rating prompt, the store's prompt, both or
 * neither.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.InAppRating
{
    [Preserve(AllMembers = true)]
    public class ShowRatingResponseDto
    {
        [JsonProperty("canShowInApp")]
        public bool CanShowInApp { get; set; }

        [JsonProperty("canShowStore")]
        public bool CanShowStore { get; set; }
    }
}
