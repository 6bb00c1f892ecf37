/*
 * Converts a deactivation-details DTO into its model by handing each of its two parts to its own
 * adapter. The renewals details go to MobileRechargeRenewalsDetailsAdapter, and the renewal videos
 * go to MobileRechargeRenewalsVideoAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeAutoRenewalBundlesAdapter : AdapterBase<MobileRechargeAutoRenewalDeactivationDetailsDto, MobileRechargeAutoRenewalDeactivationDetails>
    {
        public override MobileRechargeAutoRenewalDeactivationDetails Adapt(MobileRechargeAutoRenewalDeactivationDetailsDto dto)
        {
            // A null DTO returns default before either nested adapter is created, so a missing
            // response yields no model.
            if (dto == null) return default;
            return new MobileRechargeAutoRenewalDeactivationDetails
            {
                MobileRechargeRenewalsDetails = new MobileRechargeRenewalsDetailsAdapter().Adapt(dto.MobileRechargeRenewalsDetails),
                MobileRechargeRenewalsVideos = new MobileRechargeRenewalsVideoAdapter().Adapt(dto.MobileRechargeRenewalsVideos),
            };
        }
    }
}
