namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// Result of processing a bill payment, with the result text and the content of the screen
    /// shown after it.
    /// </summary>
    public class BillProcessPaymentResponse : ProcessPaymentResponse
    {
        public BillPaymentTransactionResult TransactionResult { get; set; }
        public BillPaymentSuccessResponse SuccessResponse { get; set; }
    }
}
