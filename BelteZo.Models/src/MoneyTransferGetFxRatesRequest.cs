/*
 * Requests rates for a user toward ToCurrency, using a decimal Amount and a transfer method
 * string.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferGetFxRatesRequest
    {
        public string UserId { get; set; }
        public string ToCurrency { get; set; }

        public decimal Amount { get; set; }

        public string TransferMethod { get; set; }
    }
}
