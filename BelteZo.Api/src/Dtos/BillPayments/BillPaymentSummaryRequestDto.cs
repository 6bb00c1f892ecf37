/*
 * Request for a payment summary of one biller, product and amount. The aliases import just these
 * two attribute types rather than their whole namespaces.
 */
using JsonProperty = Newtonsoft.Json.JsonPropertyAttribute;
using PreserveAttribute = BelteZo.Models.Attributes.PreserveAttribute;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillPaymentSummaryRequestDto
    {
        [JsonProperty("billerId")]
        public string BillerId { get; set; }
        
        [JsonProperty("productId")]
        public int ProductId { get; set; }
                
        [JsonProperty("toBePaidAmount")]
        public TransactionAmountDto ToBePaidAmount { get; set; }
    }
}
