/*
 * Sends OTP request and verification calls after checking the required fields and formatting the
 * phone number for the API.
 */
using BelteZo.Api.Adapters;
using BelteZo.Api.Api.OTP;
using BelteZo.Core.Helpers;
using BelteZo.Models;
namespace BelteZo.Core.Services.OTP;
public class OtpService(IOtpApi otpApi) : IOtpService
{
    private readonly IOtpApi _otpApi = otpApi;
    #region RequestOTPCodeAsync
    /// <summary>
    /// A blank phone number or reason makes this return silently without calling the API, so
    /// callers get no signal that nothing was sent.
    /// </summary>
    public async Task RequestOTPCodeAsync(SendOtpRequest request, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(request?.PhoneNumber))
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(request?.Reason))
        {
            return;
        }

        // Overwrites the number on the caller's request object, so the formatted number is what
        // the adapter receives.
        request.PhoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(request.PhoneNumber);

        var sendOtpRequestDto = new SendOtpRequestAdapter().Adapt(request);

        await _otpApi.RequestOTPCodeAsync(sendOtpRequestDto, cancellationToken).ConfigureAwait(false);
    }
    #endregion

    #region VerifyOTPCodeAsync
    /// <summary>
    /// Unlike the request method, missing fields throw plain Exceptions whose messages are keys,
    /// checked in order: phone, then reason, then OTP. The returned string comes straight from the
    /// API.
    /// </summary>
    public async Task<string> VerifyOTPCodeAsync(VerifyOtpRequest request, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(request?.PhoneNumber))
        {
            throw new Exception("InvalidPhoneNumber");
        }

        if (string.IsNullOrWhiteSpace(request?.Reason))
        {
            throw new Exception("ReasonNotExists");
        }

        if (string.IsNullOrWhiteSpace(request?.OTP))
        {
            throw new Exception("PleaseEnterValidOtpCode");
        }

        request.PhoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(request.PhoneNumber);

        var verifyOtpRequestDto = new VerifyOtpRequestAdapter().Adapt(request);

        return await _otpApi.VerifyOTPCodeAsync(verifyOtpRequestDto, cancellationToken).ConfigureAwait(false);
    }
    #endregion
}
