/*
 * Maps an operator DTO to its model and renames two fields on the way: ValidationRegex becomes
 * PhoneNumberValidationRegex, and Code becomes OperatorCode. The logo URL, name and recharge
 * method type keep their names.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeOperatorAdapter : AdapterBase<MobileRechargeOperatorDto, MobileRechargeOperator>
    {
        public override MobileRechargeOperator Adapt(MobileRechargeOperatorDto dto)
        {
            if (dto == null) return default;

            return new MobileRechargeOperator
            {
                LogoUrl = dto.LogoUrl,
                Name = dto.Name,
                PhoneNumberValidationRegex = dto.ValidationRegex,
                OperatorCode = dto.Code,
                RechargeMethodType = dto.RechargeMethodType,
            };
        }
    }
}
