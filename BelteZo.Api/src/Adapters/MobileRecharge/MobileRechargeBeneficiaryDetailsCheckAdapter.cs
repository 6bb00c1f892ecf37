/*
 * Maps a mobile recharge beneficiary check model onto the DTO that
 * MobileRechargeApi.CheckMobileRechargeBeneficiaryDetailsAsync posts, copying UserId,
 * CountryCode2, PhoneNumber and Nickname across unchanged.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Transfer.MobileRecharge;
using BelteZo.Core.Services.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    /// <summary>
    /// Builds the body of the beneficiary details check from the request model.
    /// </summary>
    public class MobileRechargeBeneficiaryDetailsCheckAdapter : AdapterBase<MobileRechargeBeneficiaryDetailsCheckRequestDto, MobileRechargeBeneficiaryDetailsCheckRequest>
    {
        public override MobileRechargeBeneficiaryDetailsCheckRequestDto Adapt(MobileRechargeBeneficiaryDetailsCheckRequest model)
        {
            // A null model gives null rather than an empty DTO, so the caller has to check before
            // posting the result.
            if (model == null)
            {
                return null;
            }

            return new MobileRechargeBeneficiaryDetailsCheckRequestDto
            {
                UserId = model.UserId,
                CountryCode2 = model.CountryCode2,
                PhoneNumber = model.PhoneNumber,
                Nickname = model.Nickname
            };
        }
    }
}
