/*
 * Points to one video by URL for a language code, with a flag marking the default video.
 */
using Newtonsoft.Json;
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.ILOE
{
    [Preserve(AllMembers = true)]
    public class ILOEVideoDto
    {
        [JsonProperty("LanguageCode")]
        public string LanguageCode { get; set; }

        [JsonProperty("Url")]
        public string Url { get; set; }

        [JsonProperty("isDefault")]
        public bool IsDefault { get; set; }
    }
}
