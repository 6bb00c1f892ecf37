/*
 * Converts a VerifyAutoUnblockDetailsRequest model into its DTO by copying the card number, CVC,
 * phone number and PIN one to one. A null model yields null rather than an empty DTO.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.AppUnblock;
using BelteZo.Models.AppUnblock;

namespace BelteZo.Api.Adapters.AppUnblock
{
    public class VerifyAutoUnblockDetailsRequestAdapter : AdapterBase<VerifyAutoUnblockDetailsRequestDto, VerifyAutoUnblockDetailsRequest>
    {
        public override VerifyAutoUnblockDetailsRequestDto Adapt(VerifyAutoUnblockDetailsRequest model)
        {
            if (model == null)
            {
                return null;
            }

            // The four values are copied as they are, with no formatting or checks.
            return new VerifyAutoUnblockDetailsRequestDto
            {
                CardNumber = model.CardNumber,
                CVC = model.CVC,
                PhoneNumber = model.PhoneNumber,
                PinNumber = model.PinNumber
            };
        }
    }
}
