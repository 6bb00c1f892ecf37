/*
 * A registration status as text, with a link to the terms and conditions.
 */
namespace BelteZo.Api.Dtos
{
    public class RegistrationStatusResponseDto
    {
        public string Status { get; set; }

        public string TermsAndConditionsLink { get; set; }
    }
}
