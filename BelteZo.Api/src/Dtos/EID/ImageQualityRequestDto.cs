/*
 * Sends one document image, as a Base64 string, with its name and type.
 */
namespace BelteZo.Api.Dtos.EID
{
    public class ImageQualityRequestDto
    {
        public string DocumentName { get; set; }

        public string DocumentType { get; set; }

        public string ImageBase64 { get; set; }
    }
}
