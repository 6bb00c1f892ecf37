using BelteZo.Models.Api;

namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// Pays a saved biller: the product chosen and the amount to pay.
    /// </summary>
    public class ProcessPaymentRequest
    {
        public string BillerId { get; set; }
        public int ProductId { get; set; }
        public TransactionAmount Amount { get; set; }
    }
}
