/*
 * Describes a saved biller: provider details, field definition, products, minimum and maximum
 * amounts, and amount due with its status. It also defines two product type name strings.
 */
using System.Collections.Generic;
using BelteZo.Models.Api;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.BillPayments
{
    [Preserve(AllMembers = true)]
    public class Biller
    {
        public string BillerId { get; set; }
        public string BillerType { get; set; }
        public string NickName { get; set; }
        public string ProviderName { get; set; }
        public string ProviderLogoUrl { get; set; }
        public TransactionAmount ProviderBalanceAmount { get; set; }
        /// <summary>
        /// Typed as BillPaymentField, not as the BillerField class of the same name.
        /// </summary>
        public BillPaymentField BillerField { get; set; }
        public bool IsInquiryAvailable { get; set; }
        public string ProductDisplayType { get; set; }
        public IReadOnlyList<BillPaymentProduct> Products { get; set; }
        public string ProviderCode { get; set; }
        public string ProviderCurrency { get; set; }
        public decimal ProviderMinAmount { get; set; }
        public decimal ProviderMaxAmount { get; set; }
        public TransactionAmount AmountDue { get; set; }
        public string AmountDueStatus { get; set; }
        public double LastTransactionTime { get; set; }
    }

    public static class BillerProductType
    {
        /// <summary>
        /// These are mutable static fields, not constants, so any code can reassign them for the
        /// whole process.
        /// </summary>
        public static string Package = "Package";
        public static string Topup = "Topup";
    }
}
