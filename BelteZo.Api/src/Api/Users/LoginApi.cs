using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.AppUnblock;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SignUp;

namespace BelteZo.Api.Api.Users
{
    /// <summary> Represents LoginApi Api </summary>
    public class LoginApi : ApiBase, ILoginApi
    {
        #region Properties

        /// <summary>
        /// The module associated with the LoginApi.
        /// </summary>
        protected internal override string Module => "login";

        #endregion

        #region Constructors

        /// <summary> Initializes a new instance of the LoginApi. </summary>
        /// <param name="apiClient">Client used to communicate with the REST interface.</param>
        /// <param name="tokenManager">A refresh token manager to use when the refresh token needs to be used to get new access token.</param>
        /// <param name="secureStorage">The secureStorage used to store the refresh token.</param>
        public LoginApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
            : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {

        }

        #endregion
        
        #region Public methods

        /// <summary> Verifies a phone number for the forgot password flow. </summary>
        /// <param name="phoneNumber">The phone number to verify.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        /// <returns>A Task that represents the asynchronous operation. The task result is a string which is a token.</returns>
        public async Task<string> VerifyPhoneNumberForForgotPasswordAsync(string phoneNumber, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/forgot-password/verification/phone-number";

            var eligibilityRequest = new EligibilityRequestDto
            {
                PhoneNumber = phoneNumber
            };

            // Passes null for headers, so this request carries no extra headers, unlike the later
            // forgot-password calls that take headers from the caller. The response body is
            // returned as the token string.
            return await PostJsonAsync<string>(url, eligibilityRequest, null, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary> Updates the password for a specific user. </summary>
        /// <param name="userId">The ID of the user.</param>
        /// <param name="password">The new password.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        /// <returns>A Task that represents the asynchronous operation.</returns>
        public async Task UpdatePasswordAsync(string userId, string password, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/forgot-password/password";

            // The password is trimmed before sending, so leading or trailing spaces typed by the
            // user are not part of the stored password. A null password stays null rather than
            // throwing.
            var requestDto = new UpdateUserRequestDto
            {
                UserId = userId,
                Password = password?.Trim()
            };

            await PutJsonAsync(url, requestDto, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary>
        /// Revokes an access token.
        /// </summary>
        /// <param name="token">The access token to revoke.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        /// <returns>A Task representing the asynchronous operation.</returns>
        public async Task RevokeAccessTokenAsync(string token, CancellationToken cancellationToken)
        {
            // A null, empty or whitespace-only token ends the method without a network call, so
            // callers can revoke unconditionally on sign-out.
            if(string.IsNullOrWhiteSpace(token))
            {
                return;
            }

            // The hint header tells the revocation endpoint that the token is an access token.
            // Both the header name and its value come from configuration, so changing either key
            // in settings changes what is sent.
            var headers = new Dictionary<string, string>
                {
                    {
                        EdcConfigurationManager.Settings["Headers:Keys:TokenTypeHint"],
                        EdcConfigurationManager.Settings["Headers:Values:AccessToken"]
                    }
                };

            // The body is form-encoded rather than JSON, carrying the token and the client id from
            // the environment settings.
            var dataForm = new Dictionary<string, string>
                {
                    {   EdcConfigurationManager.Settings["FormData:Keys:Token"], token },
                    {   EdcConfigurationManager.Settings["FormData:Keys:ClientId"], EdcConfigurationManager.Environment["ClientId"] }
                };

            // Posts to a full URL taken from the environment rather than to UrlBase, so this
            // request is not routed under the login module path. The result is typed as object and
            // discarded.
            await PostFormAsync<object>
                (
                    EdcConfigurationManager.Environment["RevokeToken"],
                    dataForm,
                    headers,
                    cancellationToken
                ).ConfigureAwait(false);
        }

        /// <summary>
        /// Verifies forgot password details.
        /// </summary>
        /// <param name="request">The request DTO containing the details to be verified.</param>
        /// <param name="headers">Extra headers sent with the request.</param>
        /// <param name="cancellationToken">The cancellation token to be used for the async operation.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async Task<string> VerifyForgotPasswordDetailsAsync(VerifyForgotPasswordDetailsRequestDto request, IDictionary<string, string> headers, CancellationToken cancellationToken, bool isPinConfirmationRequired = true)
        {
            // A null request returns null without calling the server, so callers must treat null
            // as "not verified" as well as a possible server result.
            if (request == null)
            {
                return null;
            }

            // The flag picks the endpoint: true (the default) uses the original pin route, false
            // uses the "/v2" route. Callers that skip PIN confirmation must pass false explicitly.
            var url = isPinConfirmationRequired ? UrlBase + "/forgot-password/verification/pin" :  UrlBase + "/forgot-password/verification/pin/v2";
            return await PostJsonAsync<string>(url, request, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary>
        /// Verifies app unblock details.
        /// </summary>
        /// <param name="request">The request DTO containing the details to be verified.</param>
        /// <param name="headers">Extra headers sent with the request.</param>
        /// <param name="cancellationToken">The cancellation token to be used for the async operation.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async Task<string> VerifyAppUnblockDetailsAsync(VerifyAutoUnblockDetailsRequestDto request, IDictionary<string, string> headers, CancellationToken cancellationToken, bool isPinConfirmationRequired = true)
        {
            // Same null guard as the forgot-password verification: no request is sent and null is
            // returned.
            if (request == null)
            {
                return null;
            }

            // The flag selects the endpoint in the same way: true keeps "/auto-unblock/verify",
            // false appends "/v2".
            var url = isPinConfirmationRequired ? UrlBase + "/auto-unblock/verify" : UrlBase + "/auto-unblock/verify/v2";
            return await PostJsonAsync<string>(url, request, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary>
		/// Verifies if the phone number has reset abilities
		/// </summary>
		/// <param name="phoneNumber">Represents the user's phone number</param>
		/// <param name="cancellationToken">The cancellation token to use.</param>
		/// <returns>A VerifyPhoneNumberAutoUnblockResponseDto</returns>
        public async Task<VerifyPhoneNumberAutoUnblockResponseDto> VerifyPhoneNumberForAppUnblockAsync(string phoneNumber, CancellationToken cancellationToken)
        {
            // This check uses the reset-password route, not the auto-unblock routes used by the
            // later unblock steps.
            var url = UrlBase + "/reset-password/flow-eligibility";

            var eligibilityRequest = new EligibilityRequestDto
            {
                PhoneNumber = phoneNumber
            };

            // Sent with no extra headers. The typed response is deserialized from the body, so its
            // fields decide whether the unblock flow may continue.
            return await PostJsonAsync<VerifyPhoneNumberAutoUnblockResponseDto>(url, eligibilityRequest, null, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary> Updates the password for app unblocking for a specific user. </summary>
        /// <param name="userId">The ID of the user.</param>
        /// <param name="password">The new password.</param>
        /// <param name="headers">The headers of the request.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        /// <returns>A Task that represents the asynchronous operation.</returns>
        public async Task UpdatePasswordForAppUnblockAsync(string userId, string password, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/auto-unblock/password";

            // The password is trimmed as in UpdatePasswordAsync, so both flows store the same
            // value for the same input.
            var requestDto = new UpdateUserRequestDto
            {
                UserId = userId,
                Password = password?.Trim()
            };

            await PutJsonAsync(url, requestDto, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary>
        /// Retrieves the create password videos asynchronously.
        /// </summary>
        /// <param name="headers">The request headers.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>An IReadOnlyList of VideoDetailsDto.</returns>
       public async Task<IReadOnlyList<VideoDetailsDto>> GetCreatePasswordVideosAsync(Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/forgot-password/video";

            // The caller's headers are forwarded unchanged. The list type is read-only, so callers
            // should not expect to modify the result.
            return await GetAsync<IReadOnlyList<VideoDetailsDto>>(url, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }
        #endregion
    }
}
