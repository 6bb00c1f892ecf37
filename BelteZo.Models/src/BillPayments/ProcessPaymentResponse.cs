/*
 * Carries a payment result: a free-form status string and an integer day count.
 */
namespace BelteZo.Models.BillPayments
{
    public class ProcessPaymentResponse
    {
        public string Status { get; set; }
        public int DaysToProcessBill { get; set; }
    }
}
