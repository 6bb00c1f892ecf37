/*
 * Carries an error message plus further detail text.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class ErrorInformationDto
    {
        public string Message { get; set; }
        public string AdditionalDetails { get; set; }
    }
}
