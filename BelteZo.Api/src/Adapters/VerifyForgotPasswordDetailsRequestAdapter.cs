/*
 * Turns a VerifyForgotPasswordDetailsRequest model into its DTO, copying the card number, CVC,
 * phone number and PIN as given.
 */
using BelteZo.Api.Base;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class VerifyForgotPasswordDetailsRequestAdapter : AdapterBase<BelteZo.Api.Dtos.VerifyForgotPasswordDetailsRequestDto, VerifyForgotPasswordDetailsRequest>
    {
        public override BelteZo.Api.Dtos.VerifyForgotPasswordDetailsRequestDto Adapt(VerifyForgotPasswordDetailsRequest model)
        {
            if (model == null)
            {
                return null;
            }

            // The DTO type is fully qualified because this file has no using directive for
            // BelteZo.Api.Dtos.
            return new BelteZo.Api.Dtos.VerifyForgotPasswordDetailsRequestDto
            {
                CardNumber = model.CardNumber,
                CVC = model.CVC,
                PhoneNumber = model.PhoneNumber,
                PinNumber = model.PinNumber
            };
        }
    }
}
