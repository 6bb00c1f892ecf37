/*
 * Holds one label and value pair for a beneficiary summary.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class BeneficarySummaryDto
    {
        public string Label { get; set; }
        public string Value { get; set; }
    }
}
