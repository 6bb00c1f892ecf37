/*
 * Request to add a biller, giving a nickname, provider and category ids, and a value for each
 * input field.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class AddBillerPostRequestDto
    {
        [JsonProperty("nickname")]
        public string NickName { get; set; }
        
        [JsonProperty("providerId")]
        public int ProviderId { get; set; }

        [JsonProperty("categoryId")]
        public int CategoryId { get; set; }

        /// <summary>
        /// Sent as "fieldInputs"; each entry pairs a FieldId with its value.
        /// </summary>
        [JsonProperty("fieldInputs")]
        public IReadOnlyList<InputFieldRequestDto> InputsFields { get; set; }
    }
}
