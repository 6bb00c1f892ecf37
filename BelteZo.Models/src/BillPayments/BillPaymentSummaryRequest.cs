/*
 * Asks for a payment summary by biller id, product id and the amount to be paid.
 */
using BelteZo.Models.Api;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillPaymentSummaryRequest
    {
        public string BillerId { get; set; }
        public int ProductId { get; set; }
        public TransactionAmount ToBePaidAmount { get; set; }
    }
}
