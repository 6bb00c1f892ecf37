/*
 * Abstract base that gives derived responses a shared isSuccessful flag and errorMessage text;
 * each subclass adds its own "data" property.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    [Preserve(AllMembers = true)]
    public abstract class ValuePropsBaseDto
    {
        [JsonProperty("isSuccessful")]
        public bool Successful { get; set; }

        [JsonProperty("errorMessage")]
        public string Error { get; set; }
    }
}
