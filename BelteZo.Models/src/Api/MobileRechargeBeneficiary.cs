/*
 * Saved recipient for mobile recharges, with an id, name, phone number, recharge type, country
 * code, provider name and logo, status and remarks.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class MobileRechargeBeneficiary
    {
        public string BeneficiaryId { get; set; }
        public string FullName { get; set; }
        public string PhoneNumber { get; set; }
        public string RechargeType { get; set; }
        public string CountryCode { get; set; }
        public string ProviderName { get; set; }
        public string ProviderLogo { get; set; }
        public string Status { get; set; }
        public string Remarks { get; set; }
    }
}
