/*
 * Carries the same registration fields as the first request type plus a CVV, which is sent under
 * the JSON key cvv.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SignUp
{
    public class RegisterUserRequestV2Dto
    {
        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }
        [JsonProperty("cvv")]
        public string CVV { get; set; }
        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty("password")]
        public string Password { get; set; }
        [JsonProperty("deviceToken")]
        public string DeviceToken { get; set; }
    }
}
