/*
 * Reads the response to a posted recharge into a PostMobileRecharge model, copying the PIN number,
 * status, remarks and customer care number as they are.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargePostRechargeAdapter : AdapterBase<PostMobileRechargeResponseDto, PostMobileRecharge>
    {
        public override PostMobileRecharge Adapt(PostMobileRechargeResponseDto dto)
        {
            // A null response DTO returns default instead of a model with empty fields.
            if (dto == null) return default;

            return new PostMobileRecharge
            {
                PinNumber = dto.PinNumber,
                Status = dto.Status,
                Remarks = dto.Remarks,
                CustomerCareNumber = dto.CustomerCareNumber,
            };
        }
    }
}
