/*
 * Detail of one bill payment: the date, the to-be-paid, fee and total amounts, status and reason
 * strings, and the provider's nickname, category and fields via ProviderDetailsDto.
 */
using System;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillPaymentTransactionsDetailDto
    {
        /// <summary>
        /// This is non-nullable, so an absent date deserializes as DateTime.MinValue.
        /// </summary>
        [JsonProperty("paymentDate")]
        public DateTime PaymentDate { get; set; }

        [JsonProperty("toBePaidAmount")]
        public TransactionAmountDto ToBePaidAmount { get; set; }

        [JsonProperty("feeAmount")]
        public TransactionAmountDto FeeAmount { get; set; }

        [JsonProperty("totalAmount")]
        public TransactionAmountDto TotalAmount { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("providerDetail")]
        public ProviderDetailsDto ProviderDetail { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }
    }
}
