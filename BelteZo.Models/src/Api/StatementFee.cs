/*
 * Fee for one statement option, with the VAT percentage kept apart from the fee amount.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class StatementFee
    {
        public string Option { get; set; }
        public TransactionAmount Fee { get; set; }
        public decimal VatPercentage { get; set; }
    }
}
