/*
 * Maps an auto-renewal details DTO onto its model. The eligibility flag, renewal date, renewal
 * videos and validity are assigned directly, so RenewalVideos does not pass through
 * MobileRechargeRenewalsVideoAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeAutoRenewalDetailsAdapter : AdapterBase<MobileRechargeAutoRenewalDetailsDto, MobileRechargeAutoRenewalDetails>
    {
        public override MobileRechargeAutoRenewalDetails Adapt(MobileRechargeAutoRenewalDetailsDto dto)
        {
            // A null DTO returns default, and MobileRechargeTransactionDetailsAdapter stores that
            // as its AutoRenewalDetails.
            if (dto == null) return default;
            return new MobileRechargeAutoRenewalDetails
            {
                IsEligibleForAutoRenewal = dto.IsEligibleForAutoRenewal,
                RenewalDate = dto.RenewalDate,
                RenewalVideos = dto.RenewalVideos,
                Validity = dto.Validity,
            };
        }
    }
}
