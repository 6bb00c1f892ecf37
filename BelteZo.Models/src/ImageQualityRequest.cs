/*
 * Carries a document's name and type together with its image as a Base64 string.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class ImageQualityRequest
    {
        public string DocumentName { get; set; }
        public string DocumentType { get; set; }
        public string ImageBase64 { get; set; }
    }
}
