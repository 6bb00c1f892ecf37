/*
 * Describes a renewing mobile recharge bundle for one beneficiary: provider logo, beneficiary
 * phone, id and name, product code and description, renewal status, next renewal date as text, and
 * total price.
 */
using BelteZo.Models.Consts;

namespace BelteZo.Models.Api
{
    public class MobileRechargeRenewalsBundle
    {
        public string ProviderLogoUrl { get; set; }
        public string BeneficiaryPhoneNumber { get; set; }
        public string BeneficiaryID { get; set; }
        public string BeneficiaryFullname { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public string RenewalBundleStatus { get; set; }
        public string NextRenewalDate { get; set; }
        public decimal TotalPrice { get; set; }
    }
}
