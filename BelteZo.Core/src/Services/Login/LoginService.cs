/*
 * Runs the sign-in side flows (password reset, app unblock, logout and the create-password videos)
 * by calling ILoginApi and coordinating dialogs, secure storage, tokens and navigation. The
 * unauthenticated calls build OTP-type headers through AuthenticationHelpers and send them with
 * each request, and phone numbers are reformatted before they reach the API. UpdatePasswordAsync
 * relies on an earlier step having stored a "UserId" navigation parameter, while the unblock
 * variant takes the id directly. LogoutAsync is the one method that changes shared app state: it
 * flips the logged-in flag, clears stored user data and resets navigation to the introductive
 * page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.AppUnblock;
using BelteZo.Api.Api.Users;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.AppUnblock;
using BelteZo.Api.Dtos.SignUp;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Token;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.AppUnblock;
using BelteZo.Repository.Users;


namespace BelteZo.Core.Services.Login
{
    public class LoginService : ILoginService
    {
        private readonly ILoginApi _loginApi;
        private readonly IDialogService _dialogService;
        private readonly ISecureStorage _secureStorage;
        private readonly ITokenManager _tokenManager;
        private readonly INavigationService _navigationService;
        private readonly IUsersRepository _usersRepository;

        public LoginService(ILoginApi loginApi,
                                INavigationService navigationService,
                                IDialogService dialogService,
                                IEventTrackingManager eventTracker,
                                ISecureStorage secureStorage,
                                ITokenManager tokenManager,
                                IUsersRepository usersRepository)
        {
            this._loginApi = loginApi;
            this._navigationService = navigationService;
            this._secureStorage = secureStorage;
            this._tokenManager = tokenManager;
            this._dialogService = dialogService;
            this._usersRepository = usersRepository;
        }

        public async Task UpdatePasswordAsync(string password, CancellationToken cancellationToken)
        {
            // Headers are built per call with the OTP type, as in every unauthenticated call here.
            var headers = AuthenticationHelpers.CreateHeaders(UnauthenticatedHeadersType.OTP);

            // Relies on an earlier step having placed the user id under the "UserId" navigation
            // parameter; whatever GetParameter returns for that key is sent as is.
            var userId = _navigationService.GetParameter("UserId");
            await this._loginApi.UpdatePasswordAsync(userId, password, headers, cancellationToken).ConfigureAwait(false);
        }

        public async Task<string> VerifyPhoneNumberForForgotPasswordAsync(string phoneNumber, CancellationToken cancellationToken)
        {
            // Reformatted with FormatUaePhoneNumberForApiCall, so the API receives the helper's
            // format rather than the caller's.
            phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);

            var response = await this._loginApi.VerifyPhoneNumberForForgotPasswordAsync(phoneNumber, cancellationToken).ConfigureAwait(false);

            // Strips every double quote from the returned string, e.g. "\"abc123\"" becomes
            // "abc123"; a null response stays null.
            return response?.Replace("\"", string.Empty);
        }

        public async Task LogoutAsync(LogoutReasons logoutReason)
        {
            // Set first, before any await, so the logged-in flag is already false while dialogs
            // show and storage is cleaned.
            NavigationServiceParameters.IsUserLoggedIn = false;
            switch (logoutReason)
            {
                case LogoutReasons.UserLogoutSelection:
                    // A user-chosen logout only clears tokens; no dialog is shown.
                    await _tokenManager.ClearAsync().ConfigureAwait(false);
                    break;
                case LogoutReasons.SessionExpired:
                    // Session expiry shows the idle-session message and waits for it to close;
                    // this branch does not clear tokens. The dialog gets CancellationToken.None
                    // because LogoutAsync takes no token.
                    var message = LocalizationHelpers.GetError("EndIdleSessionMessage", true);
                    await _dialogService.ShowAsync(message, LocalizationHelpers.GetString("CTA_OkGotIt"), CancellationToken.None);
                    break;
                case LogoutReasons.UserBlocked:
                    // Tokens are cleared before the profile is read, and the dialog text depends
                    // on who was blocked.
                    await _tokenManager.ClearAsync().ConfigureAwait(false);
                    string errorKey = "UserBlocked";

                    var userProfile = await _usersRepository.GetUserProfileAsync(CancellationToken.None).ConfigureAwait(false);
                    // A missing profile, or a Role matching "ExchangeHouseUser" by EqualsCI,
                    // selects "EH_UserBlocked"; any other role keeps "UserBlocked". Role is read
                    // only for a non-null profile because || short-circuits.
                    if (userProfile == null || userProfile.Role.EqualsCI("ExchangeHouseUser"))
                    {
                        errorKey = "EH_UserBlocked";
                    }

                    await _dialogService.ShowAsync(LocalizationHelpers.GetError(errorKey, true), LocalizationHelpers.GetString("CTA_OkGotIt"), CancellationToken.None);
                    break;
            }

            // Runs for every reason, including enum values with no case above. It removes the
            // salary advance tutorial, user id, user profile, carousel card sections and card
            // balance entries, one after another.
            await _secureStorage.RemoveAsync(SecureStorageKeys.SalaryAdvanceRequirementsTutorial).ConfigureAwait(false);
            await _secureStorage.RemoveAsync(SecureStorageKeys.UserId).ConfigureAwait(false);
            await _secureStorage.RemoveAsync(SecureStorageKeys.UserProfile).ConfigureAwait(false);
            await _secureStorage.RemoveAsync(SecureStorageKeys.CarouselCardSections).ConfigureAwait(false);
            await _secureStorage.RemoveAsync(SecureStorageKeys.CardBalance).ConfigureAwait(false);

            // Only a language selection equal to VideoLanguage is deleted; any other chosen
            // language survives logout.
            if (_navigationService.GetParameter(NavigationServiceParameters.SelectLanguage)
                .EqualsCI(NavigationServiceParameters.VideoLanguage))
            {
                _navigationService.DeleteParameter(NavigationServiceParameters.SelectLanguage);
            }
#pragma warning disable 0618
            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, "IntroductivePage", NavigationLink.Root);
        }

        public async Task<string> VerifyAppUnblockDetailsAsync(VerifyAutoUnblockDetailsRequest request,
                                                      CancellationToken cancellationToken,
                                                      bool isPinConfirmationRequired = true)
        {
            // Same OTP header setup as the forgot-password calls; isPinConfirmationRequired
            // defaults to true and is handed to the API unchanged.
            var headers = AuthenticationHelpers.CreateHeaders(UnauthenticatedHeadersType.OTP);
            var requestAdapter = new VerifyAutoUnblockDetailsRequestAdapter();
            var requestDto = requestAdapter.Adapt(request);
            return await this._loginApi.VerifyAppUnblockDetailsAsync(requestDto,
                                                                     headers,
                                                                     cancellationToken,
                                                                     isPinConfirmationRequired).ConfigureAwait(false);
        }

        public async Task<string> VerifyForgotPasswordDetailsAsync(VerifyForgotPasswordDetailsRequest request,
                                                                    CancellationToken cancellationToken,
                                                                    bool isPinConfirmationRequired = true)
        {
            var headers = AuthenticationHelpers.CreateHeaders(UnauthenticatedHeadersType.OTP);
            var requestAdapter = new VerifyForgotPasswordDetailsRequestAdapter();
            var requestDto = requestAdapter.Adapt(request);
            // Returns the API's string directly, without the quote stripping done in
            // VerifyPhoneNumberForForgotPasswordAsync.
            return await this._loginApi.VerifyForgotPasswordDetailsAsync(requestDto,
                                                                         headers,
                                                                         cancellationToken,
                                                                         isPinConfirmationRequired).ConfigureAwait(false);
        }

        public async Task<VerifyPhoneNumberAutoUnblockResponse> VerifyPhoneNumberForAppUnblockAsync(string phoneNumber, CancellationToken cancellationToken)
        {
            // Formatted the same way as in the forgot-password lookup before the call.
            phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);

            var response = await this._loginApi.VerifyPhoneNumberForAppUnblockAsync(phoneNumber, cancellationToken).ConfigureAwait(false);
            var responseAdapter = new VerifyPhoneNumberAutoUnblockResponseAdapter();

            return responseAdapter.Adapt(response);
        }

        public async Task UpdatePasswordForAppUnblockAsync(string userId, string password, CancellationToken cancellationToken)
        {
            var headers = AuthenticationHelpers.CreateHeaders(UnauthenticatedHeadersType.OTP);
            // Unlike UpdatePasswordAsync, the user id comes from the caller, not from a navigation
            // parameter.
            await this._loginApi.UpdatePasswordForAppUnblockAsync(userId, password, headers, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<VideoDetails>> GetVideosForCreatePasswordFlowAsync(CancellationToken cancellationToken)
        {
            var headers = AuthenticationHelpers.CreateHeaders(UnauthenticatedHeadersType.OTP);
            // This read also sends OTP headers, as part of the unauthenticated create-password
            // flow; the result is then adapted to a list of VideoDetails.
            var videoDetails = await _loginApi.GetCreatePasswordVideosAsync(headers, cancellationToken).ConfigureAwait(false);
            var adapter = new CreatePasswordVideoAdapter();
            return adapter.Adapt(videoDetails);
        }
    }
}
