/*
 * Supports password recovery and app unblock: verifying a phone number, verifying details,
 * updating the password, revoking an access token and fetching create-password videos.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.AppUnblock;
using BelteZo.Api.Dtos.SignUp;

namespace BelteZo.Api.Api.Users
{
    public interface ILoginApi
    {
        Task<string> VerifyPhoneNumberForForgotPasswordAsync(
            string phoneNumber,
            CancellationToken cancellationToken);

        /// <summary>
        /// Headers here are a concrete Dictionary, while the two verify-details methods accept
        /// IDictionary.
        /// </summary>
        Task UpdatePasswordAsync(
            string userId,
            string password,
            Dictionary<string, string> headers,
            CancellationToken cancellationToken);

        Task RevokeAccessTokenAsync(string token, CancellationToken cancellationToken);

        /// <summary>
        /// isPinConfirmationRequired defaults to true, so callers that omit it get the
        /// PIN-confirmation behaviour. It comes after the CancellationToken because C# requires
        /// optional parameters to come last.
        /// </summary>
        Task<string> VerifyForgotPasswordDetailsAsync(
            VerifyForgotPasswordDetailsRequestDto request,
            IDictionary<string, string> headers,
            CancellationToken cancellationToken,
            bool isPinConfirmationRequired = true);

        Task<string> VerifyAppUnblockDetailsAsync(
            VerifyAutoUnblockDetailsRequestDto request,
            IDictionary<string, string> headers,
            CancellationToken cancellationToken,
            bool isPinConfirmationRequired = true);

        /// <summary>
        /// The forgot-password phone check returns a string, but this one returns a
        /// VerifyPhoneNumberAutoUnblockResponseDto.
        /// </summary>
        Task<VerifyPhoneNumberAutoUnblockResponseDto> VerifyPhoneNumberForAppUnblockAsync(
              string phoneNumber,
              CancellationToken cancellationToken);

        Task UpdatePasswordForAppUnblockAsync(
             string userId,
             string password,
             Dictionary<string, string> headers,
             CancellationToken cancellationToken);

        Task<IReadOnlyList<VideoDetailsDto>> GetCreatePasswordVideosAsync(
            Dictionary<string, string> headers,
            CancellationToken cancellationToken);
    }
}
