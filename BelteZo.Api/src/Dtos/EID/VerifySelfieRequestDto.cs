/*
 * Sends an Emirates ID front scan and a selfie as strings.
 */
namespace BelteZo.Api.Dtos.EID
{
    public class VerifySelfieRequestDto
    {
        public string EmiratesIdFrontScan { get; set; }

        public string Selfie { get; set; }
    }
}
