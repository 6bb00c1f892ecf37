/*
 * Request body for auto-unblock verification, carrying card number, CVC, phone number and PIN,
 * each under its own JSON key.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.AppUnblock
{
    [Preserve(AllMembers = true)]
    public class VerifyAutoUnblockDetailsRequestDto
    {
        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }

        /// <summary>
        /// The wire key is "cvC2", not the property name.
        /// </summary>
        [JsonProperty("cvC2")]
        public string CVC { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("pin")]
        public string PinNumber { get; set; }
    }
}
