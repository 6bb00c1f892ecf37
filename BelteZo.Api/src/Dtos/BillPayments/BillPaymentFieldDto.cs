/*
 * Name/value pair sent as "fieldName" and "fieldValue". It is reused by the summary response,
 * ProviderDetailsDto and BillerDto.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillPaymentFieldDto
    {
        [JsonProperty("fieldName")]
        public string Name { get; set; }
        
        [JsonProperty("fieldValue")]
        public string Value { get; set; }
    }
}
