/*
 * Returns a file name and whether its image quality is good.
 */
namespace BelteZo.Api.Dtos.EID
{
    public class ImageQualityResponseDto
    {
        public string FileName { get; set; }

        public bool IsGoodQuality { get; set; }
    }
}
