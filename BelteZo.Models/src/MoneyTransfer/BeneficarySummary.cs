/*
 * One label and value line of a beneficiary summary, listed in ReviewScreenDetails.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class BeneficarySummary
    {
        public string Label { get; set; }
        public string Value { get; set; }
    }
}
