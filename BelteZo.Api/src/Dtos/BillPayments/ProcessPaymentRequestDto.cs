/*
 * Request to pay a biller, naming the biller, product and amount under the same three JSON keys as
 * BillPaymentSummaryRequestDto.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class ProcessPaymentRequestDto
    {
        [JsonProperty("billerId")]
        public string BillerId { get; set; }

        [JsonProperty("productId")]
        public int ProductId { get; set; }
        
        [JsonProperty("toBePaidAmount")]
        public TransactionAmountDto ToBePaidAmount { get; set; }
    }
}
