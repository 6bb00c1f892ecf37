/*
 * Sends the front and back scans of an Emirates ID as strings.
 */
namespace BelteZo.Api.Dtos.EID
{
    public class ReadEmiratesIdRequestDto
    {
        public string FrontScan { get; set; }

        public string BackScan { get; set; }
    }
}
