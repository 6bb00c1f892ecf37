/*
 * Product summary inside an order; the price stays a string and the image is referenced only by
 * URL.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BNPL
{
    public class BNPLOrderProductDetailsDto
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("price")]
        public string Price { get; set; }

        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }
    }
}
