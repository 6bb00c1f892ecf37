/*
 * Request body that switches automatic payment on or off for one subscription, identified by a
 * long id.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.ILOE
{
    public class ILOEAutoPaymentRequestDto
    {
        [JsonProperty("isAutoPaymentEnabled")]
        public bool IsAutoPaymentEnabled { get; set; }

        [JsonProperty("subscriptionId")]
        public long SubscriptionId { get; set; }
    }
}
