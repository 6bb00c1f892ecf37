/*
 * One entered value for a biller input, keyed by a FieldId like the one BillerFieldDto carries.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class InputFieldRequestDto
    {
        [JsonProperty("fieldId")]
        public int FieldId { get; set; }

        [JsonProperty("fieldValue")]
        public string FieldValue { get; set; }
    }
}
