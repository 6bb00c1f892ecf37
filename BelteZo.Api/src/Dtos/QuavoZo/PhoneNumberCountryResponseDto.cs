/*
 * Country list for phone number entry, wrapped in the shared success/error envelope. Each entry
 * holds two country codes, a dialing code, a name, default and popular flags and a display order.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class PhoneNumberCountryResponseDto : ValuePropsBaseDto
    {
        [JsonProperty("data")]
        public IReadOnlyList<PhoneNumberCountryDataDto> Data { get; set; }
    }

    public class PhoneNumberCountryDataDto
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("code3")]
        public string Code3 { get; set; }

        [JsonProperty("isdCode")]
        public string IsdCode { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isDefault")]
        public bool IsDefault { get; set; }

        [JsonProperty("isPopular")]
        public bool IsPopular { get; set; }

        /// <summary>
        /// This is an int, so it is 0 when the key is absent.
        /// </summary>
        [JsonProperty("displayOrder")]
        public int DisplayOrder { get; set; }
    }
}
