/*
 * Delivery address as sent in JSON, with every part held as a string, including room and floor
 * numbers, so nothing is parsed or checked here.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BNPL
{
    public class BNPLDeliveryAddressDto
    {
        [JsonProperty("building")]
        public string Building { get; set; }
        
        [JsonProperty("roomNumber")]
        public string RoomNumber { get; set; }

        [JsonProperty("floorNumber")]
        public string FloorNumber { get; set; }

        [JsonProperty("area")]
        public string Area { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }
    }
}
