namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// Result text shown after a payment attempt.
    /// </summary>
    public class BillPaymentTransactionResult
    {
        public string Status { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
