/*
 * Groups UserId, CountryCode2, PhoneNumber and Nickname as settable strings for one beneficiary
 * details check; no property is validated here.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Core.Services.MobileRecharge
{
    [Preserve(AllMembers = true)]
    public class MobileRechargeBeneficiaryDetailsCheckRequest
    {
        public string UserId { get; set; }
        public string CountryCode2 { get; set; }
        public string PhoneNumber { get; set; }
        public string Nickname { get; set; }
    }
}
