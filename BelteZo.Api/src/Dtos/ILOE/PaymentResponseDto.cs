/*
 * Returns a payment's status, title and description, all as plain strings.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.ILOE
{
    public class PaymentResponseDto
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
