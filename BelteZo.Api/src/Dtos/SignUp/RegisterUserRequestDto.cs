/*
 * Carries the card number, phone number, password and device token for registration, each under an
 * explicit camel-case JSON key.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SignUp
{
    public class RegisterUserRequestDto
    {
        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }
        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty("password")]
        public string Password { get; set; }
        [JsonProperty("deviceToken")]
        public string DeviceToken { get; set; }
    }
}
