/*
 * One row in a list of bill payment transactions, identified by TransactionId, with nickname,
 * provider name, amount, date and status.
 */
using System;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillPaymentTransactionsDto
    {
        [JsonProperty("transactionId")]
        public string TransactionId { get; set; }

        [JsonProperty("nickName")]
        public string NickName { get; set; }

        [JsonProperty("providerName")]
        public string ProviderName { get; set; }

        [JsonProperty("paymentAmount")]
        public TransactionAmountDto PaymentAmount { get; set; }

        [JsonProperty("paymentDate")]
        public DateTime PaymentDate { get; set; }

        /// <summary>
        /// Status is a free string; this type enforces no fixed set of values.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
