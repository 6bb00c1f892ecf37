/*
 * A plain data record of one history entry, with no logic of its own.
 */
using System;
using BelteZo.Models.Api;

namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// One bill payment in the user's history.
    /// </summary>
    public class BillPaymentTransactions
    {
        public string TransactionId { get; set; }
        public string NickName { get; set; }
        public string ProviderName { get; set; }
        /// <summary>
        /// PaymentDate is a DateTime, not text.
        /// </summary>
        public DateTime PaymentDate { get; set; }
        public TransactionAmount PaymentAmount { get; set; }
        /// <summary>
        /// Status is free text rather than an enum, so any value set is kept unchanged.
        /// </summary>
        public string Status { get; set; }
    }
}
