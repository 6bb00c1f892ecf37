/*
 * One payment choice offered for an ILOE policy, where each money value is a decimal with its own
 * separate currency field.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.ILOE
{
    [Preserve(AllMembers = true)]
    public class ILOEPaymentOptionDto
    {
        /// <summary>
        /// Id is an int, the same type that ILOEPaymentRequestDto.PaymentOptionId sends back.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("amount")]
        public decimal Amount { get; set; }

        [JsonProperty("amountCurrency")]
        public string AmountCurrency { get; set; }

        [JsonProperty("amountVAT")]
        public decimal AmountVAT { get; set; }

        [JsonProperty("amountVATCurrency")]
        public string AmountVATCurrency { get; set; }

        [JsonProperty("fee")]
        public decimal Fee { get; set; }

        [JsonProperty("feeCurrency")]
        public string FeeCurrency { get; set; }

        /// <summary>
        /// Carried as sent: nothing here sums Amount, AmountVAT and Fee into it, so changing one
        /// part does not update the total.
        /// </summary>
        [JsonProperty("totalAmount")]
        public decimal TotalAmount { get; set; }

        [JsonProperty("totalAmountCurrency")]
        public string TotalAmountCurrency { get; set; }

        [JsonProperty("paymentMode")]
        public string PaymentMode { get; set; }
    }
}
