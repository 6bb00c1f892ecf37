/*
 * Refers to the front scan, back scan and selfie by file name, not by image content, along with
 * the document type.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.EID
{
    [Preserve(AllMembers = true)]
    public class SaveEmiratesIdRequestDto
    {
        [JsonProperty("frontScanFileName")]
        public string FrontScanFileName { get; set; }

        [JsonProperty("backScanFileName")]
        public string BackScanFileName { get; set; }

        [JsonProperty("selfieFileName")]
        public string SelfieFileName { get; set; }

        [JsonProperty("documentType")]
        public string DocumentType { get; set; }
    }
}
