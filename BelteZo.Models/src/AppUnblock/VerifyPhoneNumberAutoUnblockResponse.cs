using BelteZo.Models.Consts;

namespace BelteZo.Models.AppUnblock
{
    /// <summary>
    /// Whether a phone number may go through the app unblock flow, and for which user and card.
    /// </summary>
    public class VerifyPhoneNumberAutoUnblockResponse
    {
        public string UserId { get; set; }
        public string Eligibility { get; set; }
        public CardPlasticType CardPlasticType { get; set; }
    }
}
