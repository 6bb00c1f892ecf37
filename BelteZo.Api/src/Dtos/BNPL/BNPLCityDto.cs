/*
 * City entry, where the JSON keys "cityId" and "cityName" map onto the shorter Id and Name.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BNPL
{
    public class BNPLCityDto
    {
        [JsonProperty("cityId")]
        public int Id { get; set; }

        [JsonProperty("cityName")]
        public string Name { get; set; }
    }
}
