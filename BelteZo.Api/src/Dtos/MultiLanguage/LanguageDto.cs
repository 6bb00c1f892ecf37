/*
 * Describes one selectable language with its culture, country code, names, screen texts and a
 * video flag.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MultiLanguage
{
    [Preserve(AllMembers = true)]
    public class LanguageDto
    {
        /// <summary>
        /// Culture is bound to the JSON key code, so payloads use code rather than culture.
        /// </summary>
        [JsonProperty("code")]
        public string Culture { get; set; }
        public string CountryCode { get; set; }
        public string Name { get; set; }
        public string NativeName { get; set; }
        public string Description { get; set; }
        public string TitleText { get; set; }
        public string ContinueText { get; set; }
        /// <summary>
        /// Both property and key are isVideoLanguage, lowercase first letter included.
        /// </summary>
        [JsonProperty("isVideoLanguage")]
        public bool isVideoLanguage { get; set; }
    }
}
