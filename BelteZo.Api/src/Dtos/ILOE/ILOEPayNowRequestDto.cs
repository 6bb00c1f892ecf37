/*
 * Pay-now request naming an installment by the same "installmentNo" key as
 * ILOEPolicyInstallmentDto; DueDate is nullable, so it may be left out.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using System;

namespace BelteZo.Api.Dtos.ILOE
{
    [Preserve(AllMembers = true)]
    public class ILOEPayNowRequestDto
    {
        [JsonProperty("dueDate")]
        public DateTime? DueDate { get; set; }

        [JsonProperty("installmentNo")]
        public int InstallmentNumber { get; set; }
    }
}
