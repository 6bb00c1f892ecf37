/*
 * Reports, for one file name, whether its image was judged good quality.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class ImageQualityResponse
    {
        public string FileName { get; set; }
        public bool IsGoodQuality { get; set; }
    }
}
