/*
 * Request body for adding a mobile recharge beneficiary: a user id wrapping the beneficiary's
 * name, phone number, recharge type, country and chosen provider code.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class MobileRechargePostBeneficiary
    {
        public string UserId { get; set; }
        public MobileRechargePostBeneficiaryDetails Beneficiary { get; set; }
    }

    [Preserve(AllMembers = true)]
    public class MobileRechargePostBeneficiaryDetails
    {
        public string FullName { get; set; }
        public string PhoneNumber { get; set; }
        public string RechargeType { get; set; }
        /// <summary>
        /// Named CountryCode2, unlike CountryCode on the beneficiary response model.
        /// </summary>
        public string CountryCode2 { get; set; }
        public string SelectedProviderCode { get; set; }
    }
}
