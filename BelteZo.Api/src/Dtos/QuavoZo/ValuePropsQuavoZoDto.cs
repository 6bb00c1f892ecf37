/*
 * Membership response: the shared envelope with ValuePropsDataDto as its "data".
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class ValuePropsQuavoZoDto : ValuePropsBaseDto
    {
        [JsonProperty("data")]
        public ValuePropsDataDto Data { get; set; }
    }
}
