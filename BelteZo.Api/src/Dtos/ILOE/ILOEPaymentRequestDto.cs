/*
 * Request choosing a payment option by id, plus a balance flag; the two default to 0 and false
 * when absent from the JSON.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.ILOE
{
    [Preserve(AllMembers = true)]
    public class ILOEPaymentRequestDto
    {
        [JsonProperty("paymentOptionId")]
        public int PaymentOptionId { get; set; }
        
        [JsonProperty("isBalanceAvailable")]
        public bool IsBalanceAvailable { get; set; }
    }
}
