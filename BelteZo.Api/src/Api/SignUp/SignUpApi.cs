/*
 * Wraps the registration endpoints used before an account exists: phone and card eligibility,
 * identity document checks, saving or updating identity data, email, subscription and the final
 * sign-up. Each method builds a URL under UrlBase and sends it through an ApiBase helper. GET is
 * used for extraction, face match and subscribe, PUT for updates, and JSON POST for the rest. The
 * identification calls put userId raw into the path, but file names go through UrlHelpers.Escape.
 * Caller headers are passed through unchanged where a method accepts them.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.EID;
using BelteZo.Api.Dtos.SignUp;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Models.KYC;

namespace BelteZo.Api.Api.SignUp
{
    /// <summary>
    /// Sign-up endpoints are called before the user has an access token, so every call passes
    /// authenticate: false. Callers supply any headers needed.
    /// </summary>
    public class SignUpApi : ApiBase, ISignUpApi
    {
        protected internal override string Module => "signup";

        public SignUpApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {

        }

        /// <summary>
        /// Returns the same response type as VerifyCardDetailsAsync, so both eligibility checks are
        /// read the same way.
        /// </summary>
        public async Task<RegistrationStatusResponseDto> GetPhoneNumberRegistrationStatusAsync(string phoneNumber, CancellationToken cancellationToken)
        {
            // The phone number is wrapped in a DTO and sent in the body, not the URL.
            var request = new EligibilityRequestDto
            {
                PhoneNumber = phoneNumber
            };

            var url = $@"{UrlBase}/eligibility/phone-number";

            return await PostJsonAsync<RegistrationStatusResponseDto>(url, request, headers: null, cancellationToken, authenticate: false).ConfigureAwait(false);
        }        

        public async Task<ImageQualityResponseDto> CheckImageQualityAsync(ImageQualityRequestDto request, string userId, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            // userId is placed in the path unescaped, unlike the file names in the calls below.
            string url = $@"{UrlBase}/identification/{userId}/image-quality";

            return await PostJsonAsync<ImageQualityResponseDto>(url, request, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary>
        /// File names are escaped because they become path segments. The back scan is sent only for
        /// EmiratesId, as a query parameter, and is ignored otherwise.
        /// </summary>
        public async Task<ScanEmiratesIdResponseDto> ExtractDataAsync(string frontScanFileName, string backScanFileName, string userId, IdentificationDocumentType documentType, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            var escapedFrontScanFileName = UrlHelpers.Escape(frontScanFileName);

            // The enum is interpolated by its name, so for EmiratesId with front name "a b.jpg"
            // the path ends in "data-extraction/EmiratesId/" followed by the escaped name.
            string url = $@"{UrlBase}/identification/{userId}/data-extraction/{documentType}/{escapedFrontScanFileName}";

            if (documentType == IdentificationDocumentType.EmiratesId)
            {
                // Escape runs only inside this branch, so for other document types the back name
                // is never read and may be null.
                var escapedBackScanFileName = UrlHelpers.Escape(backScanFileName);

                // The back scan name is escaped first and then passed to AddQueryParameters.
                url = UrlHelpers.AddQueryParameters(url, ("backScanFileName", escapedBackScanFileName));
            }

            // This GetAsync overload also forwards the caller's headers.
            return await GetAsync<ScanEmiratesIdResponseDto>(url, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        public async Task<FaceMatchResponseDto> MatchFaceAsync(string frontScanFileName, string selfieFileName, string userId, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            string escapedFrontScanFileName = UrlHelpers.Escape(frontScanFileName);
            string escapedSelfieFileName = UrlHelpers.Escape(selfieFileName);
            // The front scan segment comes before the selfie segment, so swapping the arguments
            // swaps their places in the path.
            string url = $@"{UrlBase}/identification/{userId}/face-match/{escapedFrontScanFileName}/{escapedSelfieFileName}";

            return await GetAsync<FaceMatchResponseDto>(url, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        public async Task SaveEmiratesIdAsync(SaveEmiratesIdRequestDto request, string userId, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            string url = $@"{UrlBase}/identification/{userId}/save";

            // PostJsonAsync is called without a type argument, so no response body is read.
            await PostJsonAsync(url, request, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary>
        /// documentType is accepted but not sent. The URL and body come only from the request.
        /// </summary>
        public async Task UpdateEmiratesIdAsync(UpdateEmiratesIdRequestDto request, IdentificationDocumentType documentType, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            string url = $@"{UrlBase}/identification";

            // The PUT goes to the bare identification path, with no userId segment.
            await PutJsonAsync(url, request, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        public async Task UpdateEmailAsync(string userId, string email, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            string url = $@"{UrlBase}/email";
            
            // Here userId travels in the body, not the path as in the identification calls.
            var requestDto = new UpdateUserRequestDto
            {
                UserId = userId,
                Email = email
            };

            await PutJsonAsync(url, requestDto, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        public async Task SubscribeAsync(string userId, string subscriptionId, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            string url = $@"{UrlBase}/{userId}/subscribe/{subscriptionId}";

            // Unlike SubscriptionsApi.SubscribeAsync, there is no blank-id check, so an empty
            // subscriptionId is put into the URL and sent as is.
            await SendAsync(HttpMethod.Get, url, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary>
        /// Only the password is trimmed, so leading or trailing spaces are dropped before
        /// registration. A null password throws NullReferenceException here.
        /// </summary>
        public async Task<UserProfileDto> SignupV2Async(string cardNumber, string cvv, string phoneNumber, string password, string deviceToken, Dictionary<string, string> headers, CancellationToken cancellationToken)
        {
            // Every field except the password is sent exactly as passed.
            var request = new RegisterUserRequestV2Dto
            {
                CardNumber = cardNumber,
                CVV = cvv,
                Password = password.Trim(),
                PhoneNumber = phoneNumber,
                DeviceToken = deviceToken
            };

            // The version sits in the path itself rather than coming from a VersionNumber
            // override.
            var url = $@"{UrlBase}/v2";

            return await PostJsonAsync<UserProfileDto>(url, request, headers, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary>
        /// Checks the card before any account exists, so no token is sent.
        /// </summary>
        public async Task<RegistrationStatusResponseDto> VerifyCardDetailsAsync(string cardNumber, string cvv, CancellationToken cancellationToken)
        {
            var url = $@"{UrlBase}/eligibility/card-details";
            // An anonymous object is posted rather than a DTO class; the serializer sees its
            // property names CardNumber and Cvv, while the V2 registration DTO uses CVV.
            var request = new
            {
                CardNumber = cardNumber,
                Cvv = cvv
            };

            return await PostJsonAsync<RegistrationStatusResponseDto>(url, request, headers: null, cancellationToken, authenticate: false).ConfigureAwait(false);
        }
    }
}
