/*
 * Carries one extra beneficiary field as a code and value pair, bound to camel-case JSON keys.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries
{
    public class AdditionalFieldsDto
    {
        [JsonProperty("fieldCode")]
        public string FieldCode { get; set; }

        [JsonProperty("fieldValue")]
        public string FieldValue { get; set; }
    }
}
