/*
 * Asks for a one-time code for a phone number, with reason and retry count.
 */
namespace BelteZo.Api.Dtos
{
    public class SendOTPRequestDto
    {
        public string PhoneNumber { get; set; }
        public string Reason { get; set; }
        public int RetryCount { get; set; }
    }
}
