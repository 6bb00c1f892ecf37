/*
 * Wraps the user-account endpoints: profile lookup, updates to email, password, phone number,
 * device token and device details, password and card verification, and card actions such as
 * balance, block, unblock, PIN and transactions. Each method builds its URL, may build a request
 * DTO or an anonymous body, and awaits one ApiBase helper. Update calls wrap their values in
 * UpdateUserRequestDto with only the relevant properties filled. Password and phone values placed
 * in request bodies are trimmed before sending. The class keeps no state beyond what it hands to
 * ApiBase.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.Card;
using BelteZo.Api.Dtos.EID;
using BelteZo.Api.Dtos.UserProfile;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Models.KYC;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BelteZo.Api.Api.Users
{
    /// <summary>
    /// Client for the "user" module; each method builds a route under UrlBase, which ApiBase
    /// derives from Module, and passes true to request authenticated calls.
    /// </summary>
    public sealed class UsersApi : ApiBase, IUsersApi
    {
        /// <summary>
        /// Also used by name in GetCardBalanceDetailsAsync, which builds its URL from the host
        /// instead of UrlBase, so changing this value moves both kinds of route.
        /// </summary>
        protected internal override string Module => "user";

        /// <summary>
        /// Hands all four services to ApiBase unchanged; this class adds no fields of its own.
        /// </summary>
        public UsersApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
            : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        /// <summary>
        /// phoneNumber is placed in the path exactly as given, with no trimming or escaping, unlike
        /// the trimmed phone numbers sent in request bodies elsewhere in this class.
        /// </summary>
        public async Task<UserProfileDto> GetUserProfileByPhoneNumberAsync(string phoneNumber, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/by-phone-number/{phoneNumber}";
            return await GetAsync<UserProfileDto>(url, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// Only UserId and Email are set on the DTO, and the email is sent untrimmed; this
        /// PutJsonAsync overload takes the token and the flag directly after the body.
        /// </summary>
        public async Task UpdateEmailAsync(string userId, string email, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/email";
            var request = new UpdateUserRequestDto
            {
                UserId = userId,
                Email = email,
            };

            await PutJsonAsync(url, request, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// documentType is not sent; only the request body reaches the identification route.
        /// </summary>
        public async Task UpdateEmiratesIdAsync(Dtos.EID.UpdateEmiratesIdRequestDto request, IdentificationDocumentType documentType, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/identification";
            await PutJsonAsync(url, request, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// newPassword is trimmed, e.g. " abc " is sent as "abc", and a null stays null;
        /// VerifyRegisteredPasswordAsync trims the same way, so values set here and checked there
        /// are compared after the same change.
        /// </summary>
        public async Task UpdatePasswordAsync(string userId, string newPassword, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/password";
            var request = new UpdateUserRequestDto
            {
                UserId = userId,
                Password = newPassword?.Trim(),
            };

            await PutJsonAsync(url, request, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// Trimmed like the password; a null phone number stays null through the ?. operator.
        /// </summary>
        public async Task UpdatePhoneNumberAsync(string userId, string phoneNumber, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/phone-number";
            var request = new UpdateUserRequestDto
            {
                UserId = userId,
                PhoneNumber = phoneNumber?.Trim(),
            };

            await PutJsonAsync(url, request, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts the trimmed credentials and returns the server's reply deserialized as a string.
        /// </summary>
        public async Task<string> VerifyRegisteredPasswordAsync(string userId, string password, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/verification/password";
            var request = new VerifyPasswordRequestDto
            {
                UserId = userId,
                Password = password?.Trim(),
            };

            return await PostJsonAsync<string>(url, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        /// <summary>
        /// The device token is sent exactly as given, without trimming.
        /// </summary>
        public async Task UpdateDeviceTokenAsync(string userId, string deviceToken, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/device-token";
            var request = new UpdateUserRequestDto
            {
                UserId = userId,
                DeviceToken = deviceToken,
            };

            await PutJsonAsync(url, request, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// The trimmed phone number travels in the JSON body of a POST, not in the path as in
        /// GetUserProfileByPhoneNumberAsync; building the body before the URL has no effect on the
        /// result.
        /// </summary>
        public async Task<RegistrationStatusResponseDto> GetPhoneNumberRegistrationStatusAsync(string phoneNumber, CancellationToken cancellationToken)
        {
            var request = new EligibilityRequestDto
            {
                PhoneNumber = phoneNumber?.Trim(),
            };
            var url = $"{UrlBase}/eligibility/phone-number";
            return await PostJsonAsync<RegistrationStatusResponseDto>(url, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<CardBalanceDetailsDto> GetCardBalanceDetailsAsync(string userId, CancellationToken cancellationToken)
        {
            // Built from the host rather than UrlBase so this call uses the v2 route regardless of
            // the module's version, e.g. "{Host}/user/v2/{userId}/balance-and-status".
            var url = $"{ApiConfigurationManager.Environment["Host"]}/{Module}/v2/{userId}/balance-and-status";
            return await GetAsync<CardBalanceDetailsDto>(url, cancellationToken, true).ConfigureAwait(false);
        }

        public async Task PromptAtmCardAsync(string userId, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/{userId}/card/atm-pin-prompt";
            // A GET with no response body read; only success or failure of the call matters to the
            // caller.
            await SendAsync(HttpMethod.Get, url, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// A GET whose result is read directly as a plain string.
        /// </summary>
        public async Task<string> GenerateReferralCodeAsync(string userId, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/{userId}/referral-code";
            return await GetAsync<string>(url, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// PostAsync sends no body, so the action is chosen by the path segment alone;
        /// UnblockCardAsync differs only in that segment.
        /// </summary>
        public async Task BlockCardAsync(string userId, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/{userId}/card/block";
            await PostAsync(url, cancellationToken, true).ConfigureAwait(false);
        }

        public async Task UnblockCardAsync(string userId, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/{userId}/card/unblock";
            await PostAsync(url, cancellationToken, true).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<CardTransactionDto>> GetCardTransactionsAsync(string userId, int page, CancellationToken cancellationToken)
        {
            // page goes into the path as-is, so its numbering base is whatever the server expects.
            var url = $"{UrlBase}/{userId}/transactionsv2/{page}";
            return await GetAsync<IReadOnlyList<CardTransactionDto>>(url, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// cardNumber, cvv and pin are sent as given, untrimmed, and the reply is read as a string.
        /// </summary>
        public async Task<string> VerifyCardDetailsAsync(string userId, string cardNumber, string cvv, string pin, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/{userId}/card/verify";
            // Anonymous object keeps the lower-case property names, so the JSON keys are
            // cardNumber, cvv and pin exactly.
            var requestContent = new
            {
                cardNumber = cardNumber,
                cvv = cvv,
                pin = pin
            };
            // The null is the extra-headers argument, so no headers are added to the defaults.
            return await PostJsonAsync<string>(url, requestContent, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        /// <summary>
        /// Same anonymous-body pattern as VerifyCardDetailsAsync but without pin; the reply is read
        /// into CardPinDto.
        /// </summary>
        public async Task<CardPinDto> GetCardPinAsync(string userId, string cardNumber, string cvv, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/{userId}/card/pin";
            var requestContent = new
            {
                cardNumber = cardNumber,
                cvv = cvv
            };
            return await PostJsonAsync<CardPinDto>(url, requestContent, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        /// <summary>
        /// The path holds no user id, unlike the card routes, and the response body is not read.
        /// </summary>
        public async Task RevokeTokenAsync(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/RevokeToken";
            await SendAsync(HttpMethod.Get, url, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// Takes a caller-built DTO and sends it unchanged, unlike the other updates here that
        /// assemble UpdateUserRequestDto themselves.
        /// </summary>
        public async Task UpdateUserDeviceInformationAsync(UpdateUserDeviceRequestDto requestDto, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/device-id";
            await PutJsonAsync(url, requestDto, cancellationToken, true).ConfigureAwait(false);
        }
    }
}
