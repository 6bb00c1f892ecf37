/*
 * One name/value row of product detail, with an IsHighlight flag that is false when the key is
 * absent.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BNPL
{
    public class BNPLProductDetailDto
    {
        [JsonProperty("fieldName")]
        public string FieldName { get; set; }

        [JsonProperty("fieldValue")]
        public string FieldValue { get; set; }

        [JsonProperty("isHighlight")]
        public bool IsHighlight { get; set; }
    }
}
