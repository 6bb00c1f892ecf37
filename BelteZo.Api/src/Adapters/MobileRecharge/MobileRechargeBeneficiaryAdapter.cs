/*
 * Turns a mobile-recharge beneficiary DTO into the API model. Only RechargeType is reshaped,
 * through the ToTitleCase helper; the other eight fields are copied unchanged.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge.Beneficiaries;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeBeneficiaryAdapter : AdapterBase<MobileRechargeBeneficiary, MobileRechargeBeneficiaryDto>
    {
        /// <summary>
        /// The override runs from DTO to model, which is the reverse of the order in which the base
        /// type's arguments are written.
        /// </summary>
        public override MobileRechargeBeneficiary Adapt(MobileRechargeBeneficiaryDto dto)
        {
            // A null DTO returns default before ToTitleCase is reached.
            if (dto == null) return default;
            return new MobileRechargeBeneficiary
            {
                BeneficiaryId = dto.BeneficiaryId,
                FullName = dto.FullName,
                PhoneNumber = dto.PhoneNumber,
                RechargeType = dto.RechargeType.ToTitleCase(),
                CountryCode = dto.CountryCode,
                ProviderName = dto.ProviderName,
                ProviderLogo = dto.ProviderLogo,
                Status = dto.Status,
                Remarks = dto.Remarks,
            };
        }
    }
}
