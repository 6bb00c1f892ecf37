/*
 * Tells the client whether to show a renewal call-to-action, its action and text, and the total
 * installment amount.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.ILOE
{
    public class ILOERenewalInfoDto
    {
        [JsonProperty("showCTA")]
        public bool EnableCTA { get; set; }

        [JsonProperty("ctaAction")]
        public string CTAAction { get; set; }

        [JsonProperty("ctaText")]
        public string CTACopy { get; set; }

        [JsonProperty("totalAmount")]
        public ILOEInstallmentAmountDto TotalAmount { get; set; }
    }
}
