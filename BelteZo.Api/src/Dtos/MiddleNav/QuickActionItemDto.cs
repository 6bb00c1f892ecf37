/*
 * Describes one quick-action entry read from JSON, with each property bound to an explicit
 * lowercase key.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MiddleNav
{
    [Preserve(AllMembers = true)]
    public class QuickActionItemDto
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("iconUrl")]
        public string IconUrl { get; set; }
        /// <summary>
        /// Deeplink is bound to the JSON key deepLinkUrl, so renaming the property leaves the wire
        /// name unchanged.
        /// </summary>
        [JsonProperty("deepLinkUrl")]
        public string Deeplink { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("tag")]
        public string Tag { get; set; }
    }
}
