/*
 * Converts the beneficiary details of a creation request from model to DTO. It copies the country
 * code, full name, phone number, recharge type and selected provider code unchanged.
 * MobileRechargePostBeneficiaryAdapter calls it for the request's nested beneficiary.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge.Beneficiaries;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargePostBeneficiaryDetailsAdapter : AdapterBase<MobileRechargePostBeneficiaryDetails, MobileRechargePostBeneficiaryDetailsDto>
    {
        public override MobileRechargePostBeneficiaryDetailsDto Adapt(MobileRechargePostBeneficiaryDetails model)
        {
            // A null model returns default, so the parent DTO's Beneficiary ends up default.
            if (model == null) return default;
            return new MobileRechargePostBeneficiaryDetailsDto
            {
                CountryCode2 = model.CountryCode2,
                FullName = model.FullName,
                PhoneNumber = model.PhoneNumber,
                RechargeType = model.RechargeType,
                SelectedProviderCode = model.SelectedProviderCode,
            };
        }
    }
}
