/*
 * Amount and currency pair for ILOE installments; the float type rounds large values, so
 * 1234567.89 is held as 1234567.875.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.ILOE
{
     public class ILOEInstallmentAmountDto
     {
        [JsonProperty("amount")]
        public float Amount { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }
       
     }
}
