/*
 * Holds the response code, description and receipt link shared by the salary advance criteria,
 * eligibility and fee responses, each bound to a camel-case JSON key.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SalaryAdvance
{
    [Preserve(AllMembers = true)]
    public class SalaryAdvanceResponseBaseDto
    {
        [JsonProperty("responseCode")]
        public string ResponseCode { get; set; }
        [JsonProperty("responseDescription")]
        public string ResponseDescription { get; set; }
        [JsonProperty("receiptUrl")]
        public string ReceiptUrl { get; set; }
    }
}
