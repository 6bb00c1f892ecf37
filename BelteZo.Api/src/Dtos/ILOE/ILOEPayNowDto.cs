/*
 * Call-to-action for an installment, read from the "cta" key: a label and whether it is enabled,
 * with IsEnabled false when the key is absent.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using System;

namespace BelteZo.Api.Dtos.ILOE
{
    [Preserve(AllMembers = true)]
    public class ILOEPayNowDto
    {
        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("isEnabled")]
        public Boolean IsEnabled { get; set; }
    }
}
