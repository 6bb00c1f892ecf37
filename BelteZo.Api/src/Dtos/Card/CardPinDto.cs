/*
 * Wraps a PIN as text, sent and read under the JSON key "pin".
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.Card
{
    [Preserve(AllMembers = true)]
    public class CardPinDto
    {
        [JsonProperty("pin")]
        public string Pin { get; set; }
    }
}
