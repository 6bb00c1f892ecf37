using System;
using BelteZo.Models.Api;

namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// Details of one bill payment; Reason explains a failed one.
    /// </summary>
    public class BillPaymentTransactionsDetail
    {
        public DateTime PaymentDate { get; set; }
        public TransactionAmount ToBePaidAmount { get; set; }
        public TransactionAmount FeeAmount { get; set; }
        public TransactionAmount TotalAmount { get; set; }
        public string Status { get; set; }
        public ProviderDetails ProviderDetail { get; set; }
        public string Reason { get; set; }
    }
}
