/*
 * Describes one statement option with its fee amount and VAT percentage, each bound to an explicit
 * camel-case JSON key.
 */
using BelteZo.Api.Dtos;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.Card
{
    [Preserve(AllMembers = true)]
    public class StatementFeeDto
    {
        [JsonProperty("option")]
        public string Option { get; set; }

        [JsonProperty("fee")]
        public TransactionAmountDto fee { get; set; }

        [JsonProperty("vatPercentage")]
        public decimal VatPercentage { get; set; }
    }
}
