/*
 * Copies a renewal-bundle DTO into its API model field by field: beneficiary name, phone number
 * and ID, next renewal date, product code and description, provider logo URL, bundle status and
 * total price. MobileRechargeAutoRenewalBundlesAdapter uses it for the renewals details of a
 * deactivation-details response.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeRenewalsDetailsAdapter : AdapterBase<MobileRechargeRenewalsBundleDto, MobileRechargeRenewalsBundle>
    {
        public override MobileRechargeRenewalsBundle Adapt(MobileRechargeRenewalsBundleDto dto)
        {
            // A null DTO returns default, which becomes the parent's
            // MobileRechargeRenewalsDetails.
            if (dto == null) return default;
            return new MobileRechargeRenewalsBundle
            {
                BeneficiaryFullname = dto.BeneficiaryFullname,
                BeneficiaryPhoneNumber = dto.BeneficiaryPhoneNumber,
                NextRenewalDate = dto.NextRenewalDate,
                ProductCode = dto.ProductCode,
                ProductDescription = dto.ProductDescription,
                ProviderLogoUrl = dto.ProviderLogoUrl,
                RenewalBundleStatus = dto.RenewalBundleStatus,
                TotalPrice = dto.TotalPrice,
                BeneficiaryID = dto.BeneficiaryID,
            };
        }
    }
}
