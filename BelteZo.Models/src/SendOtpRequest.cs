/*
 * Asks for an OTP by phone number and reason. RetryCount is an int that stays 0 unless it is set.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class SendOtpRequest
    {
        public string PhoneNumber { get; set; }
        public string Reason { get; set; }

        public int RetryCount { get; set; }
    }
}
