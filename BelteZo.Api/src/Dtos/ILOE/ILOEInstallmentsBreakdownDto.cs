/*
 * Summary of a policy's installment plan: the installment counts, an overall status string, the
 * remaining amount and the list of individual installments.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.ILOE
{
    public class ILOEInstallmentsBreakdownDto
    {
        /// <summary>
        /// Nothing here checks that PaidInstallmentsCount stays within TotalInstallmentsCount, or
        /// that Installments holds that many entries; values arrive as sent.
        /// </summary>
        [JsonProperty("totalInstallmentsCount")]
        public int TotalInstallmentsCount { get; set; }

        [JsonProperty("paidInstallmentsCount")]
        public int PaidInstallmentsCount { get; set; }

        [JsonProperty("overallStatus")]
        public string OverallStatus { get; set; }

        [JsonProperty("remainingAmount")]
        public ILOEInstallmentAmountDto RemainingAmount { get; set; }

        [JsonProperty("installments")]
        public IReadOnlyList<ILOEPolicyInstallmentDto> Installments { get; set; }
    }
}
