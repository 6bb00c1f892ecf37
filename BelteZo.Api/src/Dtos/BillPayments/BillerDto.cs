/*
 * Saved biller as the client receives it: provider identity and logo, nickname, one display field,
 * products, amount limits, due amount and its status, and the last transaction time.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.BillPayments
{
    public class BillerDto
    {
        public string BillerId { get; set; }

        public string ProviderName { get; set; }
        
        public string BillerType { get; set; }

        public string ProviderLogoUrl { get; set; }

        public string NickName { get; set; }

        public BillPaymentFieldDto Field { get; set; }

        public TransactionAmountDto ProviderBalanceAmount { get; set; }

        public bool IsInquiryAvailable { get; set; }
        
        public string ProductDisplayType { get; set; }

        public IReadOnlyList<BillPaymentProductDto> Products { get; set; }

        public string ProviderCode { get; set; }

        public string ProviderCurrency { get; set; }

        /// <summary>
        /// The limits are plain decimals with no currency attached; the currency travels separately
        /// in ProviderCurrency.
        /// </summary>
        public decimal ProviderMinAmount { get; set; }

        public decimal ProviderMaxAmount { get; set; }

        public TransactionAmountDto AmountDue { get; set; }

        public string AmountDueStatus { get; set; }

        public double LastTransactionTime { get; set; }
    }
}
