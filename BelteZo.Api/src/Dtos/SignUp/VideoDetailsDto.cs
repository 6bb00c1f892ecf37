/*
 * Describes one video by language code and link, with a flag marking the default; the first two
 * keys are PascalCase, the flag's key is isDefault.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SignUp
{
    [Preserve(AllMembers = true)]
    public class VideoDetailsDto
    {
        [JsonProperty("LanguageCode")]
        public string LanguageCode { get; set; }
        [JsonProperty("Url")]
        public string Url { get; set; }
        [JsonProperty("isDefault")]
        public bool IsDefault { get; set; }
    }
}
