/*
 * Refers to the front, back and selfie scans by file name rather than by image data, along with a
 * document type string.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class SaveEmiratesIdRequest
    {
        public string FrontScanFileName { get; set; }
        public string BackScanFileName { get; set; }
        public string SelfieFileName { get; set; }
        public string DocumentType { get; set; }
    }
}
