/*
 * Converts a VerifyPhoneNumberAutoUnblockResponseDto received from the API into the app model,
 * which is the opposite direction from the request adapter above.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.AppUnblock;
using BelteZo.Models.AppUnblock;

namespace BelteZo.Api.Adapters.AppUnblock
{
    public class VerifyPhoneNumberAutoUnblockResponseAdapter : AdapterBase<VerifyPhoneNumberAutoUnblockResponseDto, VerifyPhoneNumberAutoUnblockResponse>
    {
        public override VerifyPhoneNumberAutoUnblockResponse Adapt(VerifyPhoneNumberAutoUnblockResponseDto dto)
        {
            // A null DTO gives a null model, so callers must check the result before reading
            // Eligibility or UserId.
            if (dto == null)
            {
                return null;
            }

            // Plastic type, eligibility and user id are copied unchanged.
            return new VerifyPhoneNumberAutoUnblockResponse
            {
                CardPlasticType = dto.CardPlasticType,
                Eligibility = dto.Eligibility,
                UserId = dto.UserId
            };
        }
    }
}
