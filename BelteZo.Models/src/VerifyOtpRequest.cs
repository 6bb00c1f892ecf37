/*
 * Pairs a phone number and a reason with the OTP text to verify.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class VerifyOtpRequest
    {
        public string PhoneNumber { get; set; }
        public string Reason { get; set; }
        public string OTP { get; set; }
    }
}
