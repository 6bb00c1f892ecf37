/*
 * Result of processing a bill payment, split across three classes: the outer response, a
 * transaction result with status, title and description, and success info holding videos and tips.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BelteZo.Models.Attributes;
using BelteZo.Api.Dtos.ILOE;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillProcessPaymentResponseDto
    {
        /// <summary>
        /// Status and DaysToProcessBill carry no attribute, so their JSON keys are the property
        /// names.
        /// </summary>
        public string Status { get; set; }

        public int DaysToProcessBill { get; set; }
        
        [JsonProperty("transactionResult")]
        public BillPaymentTransactionResultDto TransactionResult { get; set; }

        [JsonProperty("successInfo")]
        public BillPaymentSuccessResponseDto SuccessResponse { get; set; }
    }

    public class BillPaymentSuccessResponseDto
    {
        [JsonProperty("video")]
        public List<ILOEVideoDto> Video { get; set; }

        /// <summary>
        /// JSON "actionPoints" maps to Tips.
        /// </summary>
        [JsonProperty("actionPoints")]
        public List<string> Tips { get; set; }
    }

    public class BillPaymentTransactionResultDto
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }  
}
