/*
 * One scheduled installment inside ILOEInstallmentsBreakdownDto.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using System;

namespace BelteZo.Api.Dtos.ILOE
{
     public class ILOEPolicyInstallmentDto
     {
        [JsonProperty("installmentId")]
        public long InstallmentId { get; set; }

        /// <summary>
        /// Not nullable: a missing "dueDate" yields DateTime.MinValue rather than null.
        /// </summary>
        [JsonProperty("dueDate")]
        public DateTime DueDate { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Read from "dueAmount", while PayNow below is read from "cta".
        /// </summary>
        [JsonProperty("dueAmount")]
        public ILOEInstallmentAmountDto Amount { get; set; }

        [JsonProperty("cta")]
        public ILOEPayNowDto PayNow { get; set; }


       [JsonProperty("installmentNo")]
       public int InstallmentNumber { get; set; }

     }
}
