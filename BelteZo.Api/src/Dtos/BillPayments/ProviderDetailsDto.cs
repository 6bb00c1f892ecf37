/*
 * Provider side of a bill payment transaction detail, with nickname, category and provider name as
 * strings plus a list of name/value fields.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class ProviderDetailsDto
    {
        [JsonProperty("nickName")]
        public string NickName { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }
        
        [JsonProperty("providerName")]
        public string ProviderName { get; set; }

        [JsonProperty("fields")]
        public IReadOnlyList<BillPaymentFieldDto> Fields { get; set; }
    }
}
