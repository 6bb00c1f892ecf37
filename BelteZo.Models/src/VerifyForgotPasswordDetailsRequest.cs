/*
 * Groups card number, CVC, phone number and PIN number as strings for one forgot-password check,
 * and none of them is validated here.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class VerifyForgotPasswordDetailsRequest
    {
        public string CardNumber { get; set; }
        public string CVC { get; set; }
        public string PhoneNumber { get; set; }
        public string PinNumber { get; set; }
    }
}
