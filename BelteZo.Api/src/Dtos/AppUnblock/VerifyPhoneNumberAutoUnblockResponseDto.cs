/*
 * Response from phone-number auto-unblock verification, holding a user id, an eligibility string
 * and the card plastic type.
 */
using Newtonsoft.Json;
using BelteZo.Models.Attributes;
using BelteZo.Models.Consts;

namespace BelteZo.Api.Dtos.AppUnblock
{
    [Preserve(AllMembers = true)]
    public class VerifyPhoneNumberAutoUnblockResponseDto
    {
        [JsonProperty("userId")]
        public string UserId { get; set; }

        [JsonProperty("eligibility")]
        public string Eligibility { get; set; }

        [JsonProperty("cardPlasticType")]
        public CardPlasticType CardPlasticType { get; set; }
    }
}
