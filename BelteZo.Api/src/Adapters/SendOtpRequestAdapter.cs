/*
 * Turns the SendOtpRequest model into a SendOTPRequestDto by copying PhoneNumber, Reason and
 * RetryCount.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class SendOtpRequestAdapter : AdapterBase<SendOTPRequestDto, SendOtpRequest>
    {
        public override SendOTPRequestDto Adapt(SendOtpRequest model)
        {
            if (model == null)
            {
                return null;
            }

            // RetryCount is passed through unchanged; this adapter neither increments nor checks
            // it.
            return new SendOTPRequestDto
            {
                PhoneNumber = model.PhoneNumber,
                Reason = model.Reason,
                RetryCount = model.RetryCount
            };
        }
    }
}
