/*
 * Summary shown before paying a bill. It carries separate amounts for the bill, provider charge,
 * amount to pay, fee and total, plus the biller nickname and a list of name/value fields.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillPaymentSummaryResponseDto
    {
        [JsonProperty("billAmount")]
        public TransactionAmountDto BillAmount { get; set; }

        [JsonProperty("providerCharge")]
        public TransactionAmountDto ProviderCharge { get; set; }
        
        [JsonProperty("toBePaidAmount")]
        public TransactionAmountDto ToBePaidAmount { get; set; }

        [JsonProperty("feeAmount")]
        public TransactionAmountDto FeeAmount { get; set; }

        /// <summary>
        /// TotalAmount arrives as its own value; nothing in this type derives it from the other
        /// amounts.
        /// </summary>
        [JsonProperty("totalAmount")]
        public TransactionAmountDto TotalAmount { get; set; }

        [JsonProperty("nickName")]
        public string NickName { get; set; }

        [JsonProperty("fields")]
        public IReadOnlyList<BillPaymentFieldDto> Fields { get; set; }
    }
}
