/*
 * Turns auto payment on or off for the subscription with the given id.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.ILOE.ILOEOld
{
    public class ILOEOldAutoPaymentRequestDto
    {
        [JsonProperty("isAutoPaymentEnabled")]
        public bool IsAutoPaymentEnabled { get; set; }

        [JsonProperty("subscriptionId")]
        public string SubscriptionId { get; set; }
    }
}
