/*
 * Carries a CVC and a PIN number as two strings.
 */
namespace BelteZo.Models
{
    public class VerifyUniqueDeviceIdRequest
    {
        public string CVC { get; set; }
        public string PinNumber { get; set; }
    }
}
