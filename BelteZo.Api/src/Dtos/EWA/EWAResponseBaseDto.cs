/*
 * Base for EWA responses, giving each derived DTO a response code and description as text.
 */
using Newtonsoft.Json;
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.EWA
{
    [Preserve(AllMembers = true)]
    public class EWAResponseBaseDto
    {
        [JsonProperty("responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty("responseDescription")]
        public string ResponseDescription { get; set; }
    }
}
