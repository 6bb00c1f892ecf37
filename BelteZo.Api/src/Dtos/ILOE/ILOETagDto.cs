/*
 * A tag's text and priority, read from "text" and "priority".
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.ILOE
{
    public class ILOETagDto
    {
        [JsonProperty("text")]
        public string TagTitle { get; set; }

        [JsonProperty("priority")]
        public string TagPriority { get; set; }
    }
}
