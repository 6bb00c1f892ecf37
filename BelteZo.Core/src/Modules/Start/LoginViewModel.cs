/*
 * Handles the login step after an authorization code comes back: it exchanges the code for a
 * token, loads the user profile by the token's username, and then decides where the user goes
 * next. On the way it caches the reformatted profile, reads remote configuration flags, sets money
 * transfer experiment flags, runs device binding checks, logs tracking events and prefetches card
 * and dashboard data. State is handed to later pages only through the static
 * NavigationServiceParameters and Globals, so each value has to be set before the NavigateToAsync
 * call that needs it. StartAsync fetches remote configuration before the user can continue, and
 * the flag reads during login come after that fetch. Several branches navigate and return early,
 * so the steps after them run only when none of those branches fire.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Token;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.ErrorManagement;
using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services;
using BelteZo.Core.Services.Biometrics;
using BelteZo.Core.Services.ILOE;
using BelteZo.Core.Services.Lookup;
using BelteZo.Core.Services.MiddleNav;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Core.Services.UserDeviceService;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Core.Services.Ui;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Biometrics;
using BelteZo.Models.Dashboard;
using BelteZo.Models.ILOE;
using BelteZo.Models.MultiLanguage;
using BelteZo.Models.User;
using BelteZo.Repository;

using Xamarin.Essentials;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;
namespace BelteZo.Core.Modules.Start
{
    /// <summary>
    /// Keeps the services the login flow needs and exposes two commands; every navigation choice is
    /// made in the private methods below.
    /// </summary>
    public class LoginViewModel : ViewModelBase
    {
        private readonly ITokenManager _tokenManager;
        private readonly IUsersService _usersService;
        private readonly ISecureStorage _secureStorage;
        private readonly ISubscriptionsService _subscriptionsService;
        private readonly IDeepLinkingService _deepLinkingService;
        private readonly IBiometricsService _biometricsService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly IQuickActionsService _quickActionsService;
        private readonly IILOEService _iloeService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IPlatformService _platformService;
        private readonly IUserDeviceService _userDeviceService;
        private readonly IUiService _uiService;
        private readonly ILookupService _lookupService;
        /// <summary>
        /// Passed as the feature argument to GetMoneyTransferStoriesMultimediaAsync when the
        /// stories experiment is enabled.
        /// </summary>
        private const string MT_STORIES_FEATURE_ID = "17";

        public override string NavigationKey => "Login";
        public IAsyncCommand ForgotPasswordAsyncCommand { get; }
        /// <summary>
        /// Runs with the authorization code string; the command calls the one-argument wrapper,
        /// which adds a cancellation token from TaskManager.
        /// </summary>
        public IAsyncCommand<string> GetTokenAsyncCommand { get; }

        public LoginViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService,
            ITokenManager tokenManager, IUsersService usersService, ISecureStorage secureStorage, ISubscriptionsService subscriptionsService, IDeepLinkingService deepLinkingService, IBiometricsService biometricsService, IRemoteConfigurationService remoteConfigurationService, IQuickActionsService quickActionsService, IILOEService iloeService, IPlatformService platformService, IMoneyTransferService moneyTransferService, IUserDeviceService userDeviceService, IUiService uiService,ILookupService lookupService)
            : base(taskManagerFactory, navigationService)
        {
            _tokenManager = tokenManager;
            _usersService = usersService;
            _secureStorage = secureStorage;
            _subscriptionsService = subscriptionsService;
            _deepLinkingService = deepLinkingService;
            _biometricsService = biometricsService;
            _remoteConfigurationService = remoteConfigurationService;
            _quickActionsService = quickActionsService;
            _iloeService = iloeService;
            _moneyTransferService = moneyTransferService;
            _platformService = platformService;
            _userDeviceService = userDeviceService;
            _lookupService = lookupService;
            // Both commands wrap private methods of this class, so running a command starts the
            // matching flow directly.
            GetTokenAsyncCommand = Command<string>.Async(ExecuteGetTokenCommandAsync);
            ForgotPasswordAsyncCommand = Command.Async(ExecuteForgotPasswordCommandAsync);
            _uiService = uiService;
        }

        /// <summary>
        /// Turns on the card transaction and balance caches and fetches remote configuration before
        /// CanContinue is set. It then removes the stored carousel sections, so the next screen
        /// that needs them has to load them again.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            Globals.IsCardTransactionsCacheEnabled = true;
            await _remoteConfigurationService.FetchAsync();

            // Set only after the remote configuration fetch has returned, so the flags read later
            // during login come after it.
            CanContinue = true;
            Globals.IsCardBalanceCacheEnabled = true;
            if (_secureStorage != null)
            {
                // ConfigureAwait(false) is harmless here because nothing after this line runs on
                // the captured context.
                await _secureStorage.RemoveAsync("CarouselCardSections").ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The flow marker is set before navigating, so it is already in place when the PhoneNumber
        /// page opens.
        /// </summary>
        private Task ExecuteForgotPasswordCommandAsync()
        {
            NavigationServiceParameters.WizardFlow = "ForgotPassword";
            return NavigateToAsync("PhoneNumber");
        }

        private async Task ExecuteGetTokenCommandAsync(string code)
        {
            // TaskManager supplies the cancellation token to the overload that does the actual
            // work.
            await TaskManager.ExecuteWithCancellationToken(ct => ExecuteGetTokenCommandAsync(code, ct));
        }
        /// <summary>
        /// Back navigation is ignored while the busy counter is up. For that reason the
        /// failed-login path decrements the counter before it calls this method, so its own go-back
        /// is not swallowed.
        /// </summary>
        protected override async Task ExecuteGoBackCommandAsync()
        {
            if (IsBusy)
                return;

            await base.ExecuteGoBackCommandAsync();
        }

        /// <summary>
        /// Exchanges the code, together with the verifier from VeltalixConnectHelpers, for a token.
        /// It then loads the profile using the token's Username as the phone number and hands off
        /// to DoOnUserProfileAvailableAsync. Every exception is logged, reported through
        /// ErrorHandler and followed by a go-back. A successful run leaves navigation to the
        /// profile handler.
        /// </summary>
        private async Task ExecuteGetTokenCommandAsync(string code, CancellationToken cancellationToken)
        {
            // Set only inside the catch blocks, so the finally block knows whether to send the
            // user back after the busy counter is released.
            bool loginFailed = false;
            try
            {
                // Raised inside the try, so the finally block balances it even when authentication
                // throws.
                IncrementBusyCounter();

                string codeVerifier = VeltalixConnectHelpers.GetCodeVerifier();
                var token = await _tokenManager.AuthenticateAsync(code, codeVerifier, cancellationToken);
                string phoneNumber = token.Username;
                var userProfile = await _usersService.GetUserProfileByPhoneNumberAsync(phoneNumber, cancellationToken);

                await DoOnUserProfileAvailableAsync(userProfile, cancellationToken);
            }
            catch (VeltalixConnectTokenException ex)
            {
                loginFailed = true;
                LogLoginFailedEvent(ex.Message);
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            catch (InvalidUserProfileException ex)
            {
                loginFailed = true;
                LogLoginFailedEvent(ex.Message);
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            catch (Exception ex)
            {
                loginFailed = true;
                // Example: an exception wrapping an inner exception whose message is "timeout"
                // logs "timeout". With no inner exception, or a blank inner message, the outer
                // message is logged.
                var message = ex?.InnerException?.Message;
                if (string.IsNullOrWhiteSpace(message))
                    message = ex.Message;
                LogLoginFailedEvent(message);
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Must come before the go-back: ExecuteGoBackCommandAsync returns early while
                // IsBusy holds.
                DecrementBusyCounter();

                if (loginFailed)
                    await ExecuteGoBackCommandAsync();
            }
        }

        /// <summary>
        /// Logs the same inner-or-outer message as the general catch, but reports the fixed
        /// CouldNotVerifyUser error key to ErrorHandler instead of the exception itself.
        /// </summary>
        private async Task HandleAuthFailedException(Exception ex, CancellationToken cancellationToken){
            var message = ex?.InnerException?.Message;
            if (string.IsNullOrWhiteSpace(message))
                message = ex.Message;

            LogLoginFailedEvent(message);

            await ErrorHandler.HandleErrorAsync("CouldNotVerifyUser", cancellationToken, null, true);
        }

        /// <summary>
        /// The Error entry is added only for a non-blank message; otherwise the event goes out with
        /// null data. Nothing is logged when EventTracker is null.
        /// </summary>
        private void LogLoginFailedEvent(string message)
        {
            Dictionary<string, string>? eventInfo = null;

            if (!string.IsNullOrWhiteSpace(message))
            {
                eventInfo = new Dictionary<string, string>
                {
                    { "Error", message }
                };
            }

            EventTracker?.Log("v2_login_mobile_mobilenumber_fail", eventInfo);
        }

        /// <summary>
        /// Runs once a profile is found, in this order: device registration, profile caching,
        /// experiment flags, device binding V2, success event, password reset check, data prefetch,
        /// deep link, then the biometrics decision. Device binding, password reset and the deep
        /// link each navigate and return, which skips everything after them.
        /// </summary>
        private async Task DoOnUserProfileAvailableAsync(UserProfile userProfile, CancellationToken cancellationToken)
        {
			EventTracker?.Log("v2_login_profile_by_phonenumber");
            await TryRegisterDeviceIfNeededAsync(userProfile, cancellationToken);

            #region Cache User Profile

            // Written before any navigation below, so whichever page opens next sees a logged-in
            // user and the partner logo.
            NavigationServiceParameters.Dashboard_ShowPopup = true;
            NavigationServiceParameters.IsUserLoggedIn = true;
            NavigationServiceParameters.PartnerLogoUrl = userProfile?.PartnerLogoUrl;
            NavigationServiceParameters.IsProgressBarExperimentLogin = true;

            // Get max video buffer duration
            string videoTimeoutKey = FirebaseRemoteConfiguration.GetKey("video_timeout_limit_in_seconds", shouldEncode: true);
            var videoBufferDuration = await _remoteConfigurationService?.GetStringAsync(videoTimeoutKey);
            // A non-numeric value leaves MAX_VIDEO_BUFFER_TIME_IN_SEC unchanged. For example, "30"
            // sets it to 30, while "30s" or an empty value changes nothing.
            if (int.TryParse(videoBufferDuration, out int durationinSec))
                Globals.MAX_VIDEO_BUFFER_TIME_IN_SEC = durationinSec;

            // Get Western Union Compliance changed status
            string wuComplianceKey = FirebaseRemoteConfiguration.GetKey("wu_compliance_changes_flag", shouldEncode: true);
            // Defaults to false when the key has no value.
            Globals.MoneyTransfer.WUComplianceChangesEnabled = await _remoteConfigurationService?.GetBooleanAsync(wuComplianceKey, false);

            // A match between the stored username and the short form of the profile number marks
            // this as the user's personal device. savedUsername and shortPhoneNumber are reused
            // later in the biometrics decision.
            string savedUsername = await _secureStorage.GetAsync("Username").ConfigureAwait(false);
            var shortPhoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberShort(userProfile.PhoneNumber);
            if (!string.IsNullOrWhiteSpace(savedUsername) && savedUsername == shortPhoneNumber)
            {
                await _secureStorage.SetAsync("IsUserPersonalDevice", true).ConfigureAwait(false);
            }

            // The original number and token are kept because the profile is reformatted twice:
            // once for the event tracker and once for caching and API use.
            var previousNumber = userProfile.PhoneNumber;
            var previousDeviceToken = userProfile.DeviceToken;
            var newNumber = PhoneNumberHelpers.FormatUaePhoneNumberForEvvaDor(previousNumber);
            userProfile.PhoneNumber = newNumber;                        //EvvaDor Expects the Phone Number with country Code
            // For the tracker the token is PushNotificationToken; it is replaced by
            // GetFcmNotificationsToken before caching.
            userProfile.DeviceToken = PushNotificationHelpers.PushNotificationToken;
            var appLanguage = await _secureStorage.GetAsync<Language>("AppLanguage").ConfigureAwait(false);

            // With no stored language the code falls back to English, so the check below always
            // passes and DraraRixLanguage is always set.
            if (appLanguage == null)
            {
                appLanguage = new Language { Name = "English", Culture = "en" };
            }
            if (appLanguage != null)
            {
                userProfile.DraraRixLanguage = appLanguage.Culture;
            }
            // The tracker receives the profile with the EvvaDor-formatted number; the next line
            // overwrites that number with the API format before the profile is cached.
            EventTracker?.OnUserLogin(userProfile);

            userProfile.PhoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(previousNumber);
            var newDeviceToken = PushNotificationHelpers.GetFcmNotificationsToken();
            userProfile.DeviceToken = newDeviceToken;
            await _usersService.SaveUserProfileToCacheAsync(userProfile, cancellationToken);

            // The backend device token is updated only when the fresh token differs, by EqualsCI,
            // from the one the profile arrived with.
            if (!StringsHelpers.EqualsCI(newDeviceToken, previousDeviceToken))
            {
                await _usersService.UpdateDeviceTokenAsync(newDeviceToken, cancellationToken);
            }

            await _usersService.UpdateUserRoleConfigurationAsync(userProfile.Role, cancellationToken);
            #endregion
            #region Load MTStories Feature
            // Every experiment lookup in this region runs inside this try. First returns null when
            // nothing matches, so a missing group or experiment turns stories and the gold
            // incentive off; any other failure is only recorded by the catch and login carries on.
            try
            {
                // The stories and gold incentive values are set only on Android; on other
                // platforms they keep whatever values they already had.
                if (Globals.DevicePlatform == DevicePlatform.Android)
                {
                    var group = userProfile?.ExperimentGroups?.First(group =>
                 StringsHelpers.EqualsCI(group.FeatureName, "MoneyTransfer"));

                    var experiment = group?.Experiments?.First(experiment =>
                    StringsHelpers.EqualsCI(experiment.Name, "MoneyTransferStories_Revamp"));

                    // Stories need a user with no money transfers yet, where a null count counts
                    // as zero, and group code A. For example, a count of 0 with code A enables
                    // them; a count of 1, or code B, does not.
                    NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled = ((userProfile?.MoneyTransferTransactionsCount ?? 0) <= 0)
                        && experiment != default && StringsHelpers.EqualsCI(experiment.GroupCode, "A");

                    // Uses the same condition as the flag above, so the stored group is either the
                    // group code or null, never a group that is disabled.
                    NavigationServiceParameters.MoneyTransfer.MTStoriesExperimentGroup = ((userProfile?.MoneyTransferTransactionsCount ?? 0) <= 0)
                        && experiment != default && StringsHelpers.EqualsCI(experiment.GroupCode, "A")
                        ? experiment.GroupCode : null;

                    if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
                    {
                        NavigationServiceParameters.MoneyTransfer.MTStoriesMultimedia = await _lookupService.GetMoneyTransferStoriesMultimediaAsync(cancellationToken, true, MT_STORIES_FEATURE_ID);
                    }
                    else
                    {
                        // Cleared when stories are off, so no multimedia from an earlier run stays
                        // in the shared parameters.
                        NavigationServiceParameters.MoneyTransfer.MTStoriesMultimedia = default;
                    }

                    var goldIncentiveExperiment = group?.Experiments?.First(experiment =>
                    StringsHelpers.EqualsCI(experiment.Name, "GoldIncentiveAcquisition"));

                    // Groups A and B enable the incentive, but the group code is recorded whatever
                    // it is. For example, code C leaves the incentive off and still stores "C".
                    Globals.MoneyTransfer.IsGoldIncentiveEnabled = goldIncentiveExperiment != default && (StringsHelpers.EqualsCI(goldIncentiveExperiment.GroupCode, "A") || StringsHelpers.EqualsCI(goldIncentiveExperiment.GroupCode, "B"));
                    Globals.MoneyTransfer.GoldIncentiveExperimentGroup = goldIncentiveExperiment?.GroupCode;
                    Globals.MoneyTransfer.GoldIncentiveExpiryDate = userProfile.MtGoldIncentiveExpiryDate;

                    if (MoneyTransferHelpers.GetGoldIncentiveEligibility())
                    {
                        // The acquisition video is the URL of the experiment's first multimedia
                        // entry.
                        NavigationServiceParameters.MoneyTransfer.GoldIncentiveAcquisitionVideoUrl = goldIncentiveExperiment?.Multimedias?.First()?.Url;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only reported here; login goes on with whatever experiment values
                // were already set.
                await EventTracker?.ErrorAsync(ex);
            }


            #endregion
            await LoginHelpers.LogDeviceNetworkStatus();
            await LoginHelpers.LogExperimentEvents(cancellationToken);

            #region Device Binding-V2
            // Reported in the success event below; it turns true only on the NoDevice path.
            bool IsNewDevice = false;

            string key = FirebaseRemoteConfiguration.GetKey("enable_device_binding_V2", shouldEncode: true);
            // The flag value is logged as an event whether it is on or off, before anything
            // depends on it.
            var IsDeviceBindingV2EnabledInFirebase = await _remoteConfigurationService?.GetBooleanAsync(key, false);

            var deviceBindingEnabledObj = new Dictionary<string, string>
            {
                ["device_binding_enabled"] = IsDeviceBindingV2EnabledInFirebase.ToString()
            };

            EventTracker?.Log("device_binding_firebase_flag_status", deviceBindingEnabledObj);

            if (IsDeviceBindingV2EnabledInFirebase)
            {
                // A blank id skips validation entirely and is logged as its own event.
                var deviceUniqueId = await _platformService.GetDeviceUniqueIdAsync().ConfigureAwait(false);

                if (!string.IsNullOrWhiteSpace(deviceUniqueId))
                {

                    var response = await _userDeviceService.ValidateUniqueDeviceId(deviceUniqueId, cancellationToken);

                    // The status is logged before it is acted on.
                    LoginHelpers.LogDeviceBindingValidationStatusEvent(response?.ValidationStatus);

                    // Invalid sends the user into a re-verification flow named by the profile's
                    // DeviceBinding UI action. A blank flow, or a profile with no UI actions,
                    // shows a generic error and goes to the introductive page. A flow other than
                    // ATMPin or OTP falls through, and login continues.
                    if (StringsHelpers.EqualsCI(response.ValidationStatus, "Invalid"))
                    {
                        if (userProfile.UIActions.Any())
                        {
                            var flow = userProfile.UIActions.First(action => StringsHelpers.EqualsCI(action.Feature, "DeviceBinding"))?.Flow;

                            if (!string.IsNullOrWhiteSpace(flow))
                            {
                                if (StringsHelpers.EqualsCI(flow, "ATMPin"))
                                {
                                    // A second remote flag chooses between the video helper page
                                    // and the card security code page.
                                    var IsNewAtmPin = await _remoteConfigurationService?.GetBooleanAsync(FirebaseRemoteConfiguration.GetKey("enable_device_binding_video", shouldEncode: true), false);
                                    string navigateTo = IsNewAtmPin ? "DeviceBindingVideoHelper" : "CardSecurityCode";
                                    if (IsNewAtmPin)
                                    {
                                        // The validation response is handed over only for the
                                        // video page, together with a flag set to false.
                                        NavigationServiceParameters.DeviceBinding.DeviceBindingValidationResponse = response;
                                        NavigationServiceParameters.DeviceBinding.IsDeviceBindingCvvVideo = false;
                                    }
                                    NavigationServiceParameters.WizardFlow = "DeviceBinding";
                                    await NavigateToAsync(navigateTo);
                                    return;
                                }
                                else if (StringsHelpers.EqualsCI(flow, "OTP"))
                                {
                                    NavigationServiceParameters.OTPReason = "DeviceBinding";

                                    // At this point the profile number is in the API format set
                                    // before caching.
                                    this.NavigationService.AddParameter("PhoneNumber", userProfile.PhoneNumber);

                                    await NavigateToAsync("OtpCode");
                                    return;
                                }
                            }
                            else
                            {
                                await ShowGenericErrorAndNavigateToIntroductivePageAsync(cancellationToken);
                                return;
                            }
                        }
                        else
                        {
                            await ShowGenericErrorAndNavigateToIntroductivePageAsync(cancellationToken);
                            return;
                        }
                    }
                    else if (StringsHelpers.EqualsCI(response.ValidationStatus, "NoDevice"))
                    {
                        // IsNewDevice is set before the save, so the event reports NewDevice even
                        // when the save throws. Save errors are swallowed, so login continues.
                        try
                        {
                            IsNewDevice = true;
                            await _userDeviceService.SaveUniqueDeviceId(deviceUniqueId, cancellationToken, IsTokenBasedAuthentication: true);

                            if (Globals.DevicePlatform.Equals(DevicePlatform.iOS))
                            {
                                // On iOS the id is also kept in secure storage, but only after the
                                // server save has succeeded.
                                await _secureStorage.SetAsync("UniqueDeviceId", deviceUniqueId).ConfigureAwait(false);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    EventTracker?.Log("device_binding_empty_device_Id", default);
                }
            }
            #endregion

            // The success event uses the device state from the binding step and the profile's
            // verification status.
            var userStatusData = new Dictionary<string, string>
            {
                ["device_type"] = IsNewDevice ? "NewDevice" : "ExistingDevice",
                ["KYC_available"] = userProfile.IsVerified ? Strings.KYC_Available : Strings.KYC_Not_Available,
                ["MarketingPlatformName"] = Globals.MarketingPlatformName
            };

            EventTracker?.Log("v2_login_mobile_mobilenumber_success", userStatusData);

            // A required password reset takes priority over data prefetch, deep links and
            // biometrics.
            if (userProfile.RequiresPasswordReset)
            {
                NavigationServiceParameters.WizardFlow = "ResetPassword";
                await NavigateToAsync("NewPassword");
                return;
            }

            // Each prefetch catches its own exception, so one failure does not stop the others or
            // the navigation below.
            await GetCardBalanceAsync(cancellationToken);
            await GetLatestCardTransactionsAsync(cancellationToken);
            await GetDashboardQuickActionsAsync(cancellationToken);
            await LoadSecurityAlertsSubscriptionAsync(cancellationToken);
            await TryGetMoneyTransferLoyaltyDetailsAsync(cancellationToken);

            // A pending deep link is handled after the prefetch and skips the biometrics step
            // completely.
            if (!string.IsNullOrWhiteSpace(NavigationServiceParameters.DeepLink))
            {
                await _deepLinkingService.HandleDeepLinkAsync(NavigationServiceParameters.DeepLink, cancellationToken);
                return;
            }

            var isBiometricsEnabledKey = FirebaseRemoteConfiguration.GetKey("enable_biometrics", shouldEncode: true);
            // With this flag off, login goes straight to the ATM PIN or dashboard path.
            var IsBiometricsEnabledInFirebase = await _remoteConfigurationService.GetBooleanAsync(isBiometricsEnabledKey, false);

            if (!IsBiometricsEnabledInFirebase)
            {
                await DoOnBiometricsUnavailableAsync(userProfile, cancellationToken);
                return;
            }

            var biometricAvailability = _biometricsService.GetBiometricsAvailability(false);

            // Only these three states let biometrics affect navigation; any other state goes to
            // the default path.
            if (biometricAvailability == BiometricsAvailability.Available || biometricAvailability == BiometricsAvailability.NoneEnrolled || biometricAvailability == BiometricsAvailability.NoKeyguard)
            {
                bool IsBiometricInAppLoginEnabled = false;

                // With no enrolment or no keyguard, the stored setting is forced to false, so the
                // user gets the permission prompt path.
                if (biometricAvailability == BiometricsAvailability.NoneEnrolled || biometricAvailability == BiometricsAvailability.NoKeyguard)
                {
                    IsBiometricInAppLoginEnabled = false;
                    await _secureStorage.SetAsync("IsBiometricLoginEnabled", false).ConfigureAwait(false);
                }
                else
                {
                    IsBiometricInAppLoginEnabled = await _secureStorage.GetBooleanAsync("IsBiometricLoginEnabled", false).ConfigureAwait(false);
                }

                if (!IsBiometricInAppLoginEnabled)
                {
                    // The prompt counter is kept per user; a counter saved for another user id is
                    // discarded, so counting starts again.
                    var biometricsPrompt = await _secureStorage.GetAsync<BiometricsPrompt>("BiometricLoginPermissionPrompt").ConfigureAwait(false);
                    if (biometricsPrompt?.UserId != userProfile.Id)
                        biometricsPrompt = default;

                    // The count is 0 when nothing is stored. The permission page shows on the
                    // first two logins without biometric login; from the third it is skipped. For
                    // example, a stored count of 1 becomes 2 and the page shows, and a count of 2
                    // stays 2.
                    var count = biometricsPrompt?.Count ?? default;
                    if (count == 2)
                    {
                        await DoOnBiometricsUnavailableAsync(userProfile, cancellationToken);
                    }
                    else
                    {
                        if (biometricsPrompt == default)
                            biometricsPrompt = new BiometricsPrompt { UserId = userProfile.Id };

                        biometricsPrompt.Count = count + 1;

                        await _secureStorage.SetAsync("BiometricLoginPermissionPrompt", biometricsPrompt).ConfigureAwait(false);
                        await NavigateToAsync("BiometricLoginPermission");
                    }
                }
                else if (!string.IsNullOrWhiteSpace(savedUsername) && !savedUsername.Equals(shortPhoneNumber))
                {
                    await NavigateToAsync("BiometricLoginDeviceConfirmation");
                }
                else
                {
                    await DoOnBiometricsUnavailableAsync(userProfile, cancellationToken);
                }
            }
            else
            {
                await DoOnBiometricsUnavailableAsync(userProfile, cancellationToken);
            }
        }

        /// <summary>
        /// Shows the ATM PIN reveal page when the profile enables that popup; otherwise
        /// LoginHelpers shows the login video or the dashboard.
        /// </summary>
        private async Task DoOnBiometricsUnavailableAsync(UserProfile userProfile, CancellationToken cancellationToken)
        {
            if (userProfile.AtmPinPopupEnabled)
            {
                NavigationServiceParameters.PinReveal.Origin = "Login";
                await NavigateToAsync("SeeAtmPinNow");
            }
            else
            {
                await TaskManager.ExecuteWithCancellationToken(
                        LoginHelpers.ShowLoginVideoOrNavigateToDashboardAsync);
            }
        }

        /// <summary>
        /// Forces a fresh card balance; errors are reported and not rethrown, so login continues.
        /// </summary>
        private async Task GetCardBalanceAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _usersService.GetCardBalanceDetailsAsync(forceRefresh: true, cancellationToken);
            }
            catch (Exception e)
            {
                await EventTracker.ErrorAsync(e);
            }
        }

        /// <summary>
        /// Forces fresh card transactions; errors are reported and not rethrown.
        /// </summary>
        private async Task GetLatestCardTransactionsAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _usersService.GetLatestCardTransactionsAsync(forceRefresh: true, cancellationToken);
            }
            catch (Exception e)
            {
                await EventTracker.ErrorAsync(e);
            }
        }

        /// <summary>
        /// Forces fresh dashboard sections; errors are reported and not rethrown.
        /// </summary>
        private async Task GetDashboardQuickActionsAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _quickActionsService.GetDashboardSectionsAsync(cancellationToken, true);
            }
            catch (Exception e)
            {
                await EventTracker.ErrorAsync(e);
            }
        }

        /// <summary>
        /// Loads the user's subscriptions; errors are reported and not rethrown.
        /// </summary>
        private async Task LoadSecurityAlertsSubscriptionAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _subscriptionsService.GetUserSubscriptionsAsync(cancellationToken);
            }
            catch (Exception e)
            {
               await EventTracker?.ErrorAsync(e);
            }
        }

        /// <summary>
        /// Stores the ILOE video list for later pages; it stays null when the details are null, and
        /// errors are swallowed.
        /// </summary>
        private async Task GetILOESubscriptionDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                var iloeSubscriptionDetails = await _iloeService.GetILOESubscriptionDetailsV2Async(cancellationToken);
                NavigationServiceParameters.ILOE.VideosList = iloeSubscriptionDetails?.VideosList;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs only when the enable_device_binding flag is on. It sends device info when the
        /// stored DeviceId is missing, the profile has none, or the two differ. For example, with
        /// no stored id the user's Id is sent and then stored; with stored "abc" and profile "xyz",
        /// "abc" is sent and the stored id is left as it is. All errors are swallowed.
        /// </summary>
        private async Task TryRegisterDeviceIfNeededAsync(UserProfile userProfile, CancellationToken cancellationToken)
        {
            const string enableNewKey = "enable_device_binding";
            var enableNewKeyString = FirebaseRemoteConfiguration.GetKey(enableNewKey, shouldEncode: true);
            var isNewUserDeviceBindingFlowEnabled = await _remoteConfigurationService.GetBooleanAsync(enableNewKeyString, false);

            if (!isNewUserDeviceBindingFlowEnabled)
                return;

            try
            {
                string deviceIdInUserProfile = userProfile.DeviceId;
                string storedDeviceId = await _secureStorage.GetAsync("DeviceId").ConfigureAwait(false);

                var isDeviceAssigned = !string.IsNullOrWhiteSpace(storedDeviceId);
                var deviceIdIsNotAssociatedToThisProfile = !isDeviceAssigned
                   || string.IsNullOrWhiteSpace(deviceIdInUserProfile)
                   || !StringsHelpers.EqualsCI(storedDeviceId, deviceIdInUserProfile);

                if (deviceIdIsNotAssociatedToThisProfile)
                {
                    string newDeviceId = isDeviceAssigned
                        ? storedDeviceId
                        : userProfile.Id;

                    var updateDeviceInfoRequest = new UpdateUserDeviceInfoRequest
                    {
                        DeviceId = newDeviceId,
                        Model = StringsHelpers.GetValidHttpHeaderValue($"{DeviceInfo.Manufacturer} {DeviceInfo.Model} {DeviceInfo.Name}"),
                        UserId = userProfile.Id
                    };
                    await _usersService.UpdateUserDeviceInfoAsync(updateDeviceInfoRequest, cancellationToken);

                    // Stored only after the server update has returned, so a failed update leaves
                    // nothing saved and the next login tries again.
                    if (!isDeviceAssigned)
                    {
                        await _secureStorage.SetAsync("DeviceId", newDeviceId).ConfigureAwait(false);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Forces fresh loyalty details; failures are ignored without being reported.
        /// </summary>
        private async Task TryGetMoneyTransferLoyaltyDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
               await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(forceRefresh: true, cancellationToken);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the Generic error first, then leaves login for the introductive page.
        /// </summary>
        private async Task ShowGenericErrorAndNavigateToIntroductivePageAsync(CancellationToken cancellationToken)
        {
            await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, null, true);
            await NavigateToAsync("IntroductivePage");
        }
    }
}
