/*
 * Turns the VerifyOtpRequest model into a VerifyOTPRequestDto by copying PhoneNumber, Reason and
 * OTP.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class VerifyOtpRequestAdapter : AdapterBase<VerifyOTPRequestDto, VerifyOtpRequest>
    {
        public override VerifyOTPRequestDto Adapt(VerifyOtpRequest model)
        {
            // A null model yields a null DTO, and no OTP check happens here.
            if (model == null)
            {
                return null;
            }

            return new VerifyOTPRequestDto
            {
                PhoneNumber = model.PhoneNumber,
                Reason = model.Reason,
                OTP = model.OTP
            };
        }
    }
}
