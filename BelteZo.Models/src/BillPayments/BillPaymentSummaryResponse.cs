using System.Collections.Generic;
using BelteZo.Models.Api;

namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// What a bill will cost: the bill in its own currency, the provider charge, and the amount,
    /// fee and total paid in AED.
    /// </summary>
    public class BillPaymentSummaryResponse
    {
        public TransactionAmount BillAmountInForeignCurrency { get; set; }
        public TransactionAmount ProviderCharge { get; set; }
        public TransactionAmount BillAmountInAED { get; set; }
        public TransactionAmount FeeAmountInAED { get; set; }
        public TransactionAmount TotalAmountInAED { get; set; }
        public string NickName { get; set; }
        public IReadOnlyList<BillPaymentField> Fields { get; set; }
    }
}
