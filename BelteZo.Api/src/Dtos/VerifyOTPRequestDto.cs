/*
 * A one-time code to check, with its phone number and reason.
 */
namespace BelteZo.Api.Dtos
{
    public class VerifyOTPRequestDto
    {
        public string PhoneNumber { get; set; }
        public string Reason { get; set; }
        public string OTP { get; set; }
    }
}
