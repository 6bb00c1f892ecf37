/*
 * Runs the introductory screen. On start it loads the saved app language, turns on the card
 * balance and transaction caches, removes a stored carousel key and logs an app-open event. The
 * continue and sign-up commands pass the same gate: they skip when busy or already loading,
 * initialise the cache, clear navigation history and check the app version, and go further only
 * when the version is up to date. Continue then tries a biometric login. When that yields a
 * profile, DoOnUserProfileAvailableAsync confirms the device, fills shared navigation parameters
 * and globals, runs device binding and prefetches dashboard data before choosing the next page.
 * When the biometric path returns true, continue sends the user to the Login page instead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Token;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;

using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.KYC;
using BelteZo.Models.MultiLanguage;
using BelteZo.Models.User;

using BelteZo.Core.Services.Users;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Core.Services.Biometrics;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Core.Services.MiddleNav;
using BelteZo.Core.Services.ILOE;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.UserDeviceService;
using BelteZo.Core.Services.Lookup;

using BelteZo.Localization;

using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Repository.Cache;
using Xamarin.Essentials;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Core.Modules.Start
{
    /// <summary>
    /// View model for the introductory page. It holds the injected services as fields and exposes a
    /// language, a loading flag and two commands for binding.
    /// </summary>
    public class IntroductivePageViewModel : ViewModelBase
    {
        //- Injected services
        private readonly IUsersService _usersService;
        private readonly ICacheService _cacheService;
        private readonly ISecureStorage _secureStorage;
        private readonly IUpdateManager _updateManager;
        private readonly IPlatformService _platformService;
        private readonly IDeepLinkingService _deepLinkingService;
        private readonly IBiometricsService _biometricsService;
        private readonly ISubscriptionsService _subscriptionsService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly ITokenManager _tokenManager;
        private readonly IQuickActionsService _quickActionsService;
        private readonly IILOEService _iloeService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IUserDeviceService _userDeviceService;
        private readonly ILookupService _lookupService;
        /// <summary>
        /// Feature id passed to the lookup service when money transfer stories multimedia is
        /// fetched in DoOnUserProfileAvailableAsync.
        /// </summary>
        private const string MT_STORIES_FEATURE_ID = "17";

        //- Bindable Properties
        private Language _language;
        /// <summary>
        /// Selected app language, filled by LoadAppLanguageAsync. During biometric login its
        /// Culture is copied onto the profile before the login event.
        /// </summary>
        public Language Language
        {
            get => _language;
            private set => Set(ref _language, value);
        }

        public readonly IAsyncCommand SignUpAsyncCommand;
        public readonly IAsyncCommand ChangeLanguageAsyncCommand;
        public override string NavigationKey => "IntroductivePage";

        private bool _loadingRemoteConfiguration;
        /// <summary>
        /// Set just before the version check and reset in the finally block of both commands. Both
        /// commands return early while it is true, so a second tap cannot start a parallel attempt.
        /// </summary>
        public bool LoadingRemoteConfiguration
        {
            get => _loadingRemoteConfiguration;
            private set => Set(ref _loadingRemoteConfiguration, value);
        }

        /// <summary>
        /// Stores the injected services and builds the two commands. The task manager factory and
        /// navigation service go to the base class.
        /// </summary>
        public IntroductivePageViewModel(
            IUsersService usersService,
            ILoginService loginService,
            ICacheService cacheService,
            IUpdateManager updateManager,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            ISecureStorage secureStorage,
            IPlatformService platformService,
            IDeepLinkingService deepLinkingService,
            IBiometricsService biometricsService,
            ISubscriptionsService subscriptionsService,
            IRemoteConfigurationService remoteConfigurationService,
            IQuickActionsService quickActionsService,
            ITokenManager tokenManager,
            IILOEService iloeService,
            IUserDeviceService userDeviceService,
            IMoneyTransferService moneyTransferService,
            ILookupService lookupService
            ) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _cacheService = cacheService;
            _secureStorage = secureStorage;
            _updateManager = updateManager;
            _platformService = platformService;
            _deepLinkingService = deepLinkingService;
            _biometricsService = biometricsService;
            _remoteConfigurationService = remoteConfigurationService;
            _subscriptionsService = subscriptionsService;
            _tokenManager = tokenManager;
            _quickActionsService = quickActionsService;
            _iloeService = iloeService;
            _moneyTransferService = moneyTransferService;
            _userDeviceService = userDeviceService;
            _lookupService = lookupService;

            SignUpAsyncCommand = Command.Async(ExecuteSignUpCommandAsync);
            ChangeLanguageAsyncCommand = Command.Async(ExecuteChangeLanguageCommandAsync);
        }

        /// <summary>
        /// Runs the base start logic first. CanContinue is set only after the language load and the
        /// device security call have finished.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // Turns the global card balance and transaction caches back on each time this page
            // starts.
            Globals.IsCardBalanceCacheEnabled = true;
            Globals.IsCardTransactionsCacheEnabled = true;
            await LoadAppLanguageAsync();

            try
            {
                // The device security status result is discarded, and any exception is swallowed,
                // so a failure here does not stop start-up.
                _platformService.GetDeviceSecurityStatus();
            }
            catch
            {

            }
            CanContinue = true;
            if (_secureStorage != null)
            {
                // Removes the stored carousel card sections entry on each start when secure
                // storage is present. Because of ConfigureAwait(false), the rest of this method
                // may run off the calling context.
                await _secureStorage.RemoveAsync("CarouselCardSections").ConfigureAwait(false);
            }

            // The app-open event carries the marketing platform name from Globals as its only
            // property.
            var data = new Dictionary<string, string>()
            {
                {"MarketingPlatformName", Globals.MarketingPlatformName }
            };
            EventTracker?.Log("DraraRix_app_open", data);
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("Login");

        private async Task ExecuteSignUpCommandAsync()
        {
            // Passes ExecuteSignUpCommandAsync to the task manager, which runs the overload that
            // takes a cancellation token.
            await TaskManager.ExecuteWithCancellationToken(ExecuteSignUpCommandAsync);
        }

        /// <summary>
        /// Writes the wizard flow name into the shared navigation parameters before navigating, so
        /// the flow name is already set when the destination opens.
        /// </summary>
        private Task StartFlowAsync(string destinationKey, string wizardFlow)
        {
            NavigationServiceParameters.WizardFlow = wizardFlow;
            return NavigateToAsync(destinationKey, NavigationLink.Simple);
        }

        /// <summary>
        /// Continue path. It gates, checks the version, tries biometrics, and decides in the
        /// finally block whether to open Login.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Re-entry guard. A tap during a running attempt returns at once, before the busy
            // counter is touched.
            if (LoadingRemoteConfiguration || IsBusy)
            {
                return;
            }
            // With these defaults, an exception thrown before or during the version check still
            // counts as up to date and needing login, so the finally block opens Login.
            bool isLoginRequired = true;
            var appVersionStatus = AppVersionStatus.UpToDate;
            try
            {
                IncrementBusyCounter();
                // Cache initialisation failures are ignored, and the flow goes on with whatever
                // cache state exists.
                try
                {
                    await _cacheService.InitializeAsync();
                }
                catch
                {

                }
                // Clears navigation history before this attempt pushes any page.
                NavigationService.Clear();
                LoadingRemoteConfiguration = true;
                appVersionStatus = await _updateManager.IsAppUpdateRequiredAsync(cancellationToken);

                // Example: NoInternetConnection shows the NoNetwork error and leaves
                // isLoginRequired true, but the finally block navigates only for UpToDate, so the
                // user stays here. Any other status does nothing more in this method.
                switch (appVersionStatus)
                {
                    case AppVersionStatus.NoInternetConnection:
                        await ErrorHandler.HandleErrorAsync("NoNetwork", cancellationToken);
                        break;
                    case AppVersionStatus.UpToDate:
                        // The result is false when the biometric path already navigated or the
                        // user cancelled. That suppresses the Login navigation below.
                        isLoginRequired = await DoOnLoginAndVersionUpToDateAsync(cancellationToken);
                        break;
                    default:
                        break;
                }

            }
            catch
            {
                isLoginRequired = true;
            }
            finally
            {
                // Navigation to Login sits in finally so it also covers exceptions. It is skipped
                // when biometrics returned false or when the version was not up to date.
                if (isLoginRequired && appVersionStatus == AppVersionStatus.UpToDate)
                {
                    EventTracker?.Log("v2_login_cta_click");
                    await NavigateToAsync("Login", NavigationLink.Simple);
                }
                LoadingRemoteConfiguration = false;
                // Paired with IncrementBusyCounter above, so the busy state is released on every
                // exit after the guard.
                DecrementBusyCounter();
            }
        }
        /// <summary>
        /// Uses the same gate as continue but has no catch, so exceptions propagate after the
        /// finally block resets the flags. On an up-to-date version it starts the SignUp wizard at
        /// PrepareSignUp, with passport allowed and EmiratesId as the document type.
        /// </summary>
        private async Task ExecuteSignUpCommandAsync(CancellationToken cancellationToken)
        {
            if (LoadingRemoteConfiguration || IsBusy)
            {
                return;
            }
            try
            {
                IncrementBusyCounter();
                try
                {
                    await _cacheService.InitializeAsync();
                }
                catch
                {

                }
                NavigationService.Clear();
                LoadingRemoteConfiguration = true;
                var appVersionStatus = await _updateManager.IsAppUpdateRequiredAsync(cancellationToken);

                switch (appVersionStatus)
                {
                    case AppVersionStatus.NoInternetConnection:
                        await ErrorHandler.HandleErrorAsync("NoNetwork", cancellationToken);
                        break;
                    case AppVersionStatus.UpToDate:
                        EventTracker?.Log("v2_login_register");
                        // The KYC parameters are set before navigating, so they are in place when
                        // the sign-up pages open.
                        NavigationServiceParameters.KYC.AllowPassport = true;
                        NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
                        await StartFlowAsync("PrepareSignUp", "SignUp");
                        break;
                    default:
                        break;
                }
            }
            finally
            {
                LoadingRemoteConfiguration = false;
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Only opens the SelectLanguage page. Language is not changed here.
        /// </summary>
        private Task ExecuteChangeLanguageCommandAsync()
        {
            return NavigateToAsync("SelectLanguage", NavigationLink.Simple);

        }

        /// <summary>
        /// Reads the language stored under AppLanguage. When the result is null it falls back to
        /// English with culture en, so Language is not null once this method completes.
        /// </summary>
        private async Task LoadAppLanguageAsync()
        {
            Language = await _secureStorage.GetAsync<Language>("AppLanguage").ConfigureAwait(false);
            if(Language == null)
            {
                Language = new Language{ Name = "English", Culture = "en"};
            }
        }

        /// <summary>
        /// Returns true when the caller should open the Login page. Returns false when this method
        /// has already navigated or the user cancelled the prompt. The checks run in order: the
        /// remote biometrics flag, device availability, the stored opt-in flag, the personal-device
        /// flag, then a stored biometrics token. Failing any of them returns true without
        /// prompting.
        /// </summary>
        private async Task<bool> DoOnLoginAndVersionUpToDateAsync(CancellationToken cancellationToken)
        {
            try
            {
                var bioEnabledKey = FirebaseRemoteConfiguration.GetKey("enable_biometrics");
                var bioEnabled = await _remoteConfigurationService.GetBooleanAsync(bioEnabledKey);

                if (!bioEnabled)
                {
                    return true;
                }

                var availability = _biometricsService.GetBiometricsAvailability();

                // NoneEnrolled and NoKeyguard are accepted alongside Available, so the flow still
                // reaches the prompt in those states. Any other availability value returns true at
                // once.
                if (availability != BiometricsAvailability.Available &&
                    availability != BiometricsAvailability.NoneEnrolled &&
                    availability != BiometricsAvailability.NoKeyguard)
                {
                    return true;
                }

                // Both stored flags default to false when their keys are missing, so without them
                // this method returns true before asking for a token.
                var bioOn = await _secureStorage.GetBooleanAsync("IsBiometricLoginEnabled", false).ConfigureAwait(false);

                if (!bioOn)
                {
                    return true;
                }

                var personal = await _secureStorage.GetBooleanAsync("IsUserPersonalDevice", false).ConfigureAwait(false);

                if (!personal)
                {
                    return true;
                }

                var token = await _tokenManager.GetBiometricsTokenAsync(cancellationToken);

                if (token == null)
                {
                    return true;
                }

                // Only reached after every earlier check passed and a biometrics token exists.
                var bio = await _biometricsService.AuthenticateAsync();

                switch (bio)
                {
                    // Canceled returns false, so the user stays on this page rather than being
                    // sent to Login. FallbackRequested clears the token manager and then asks for
                    // Login.
                    case BiometricsAuthResult.Canceled:
                        return false;
                    case BiometricsAuthResult.FallbackRequested:
                        await _tokenManager.ClearAsync();
                        return true;
                    case BiometricsAuthResult.Success:
                        // Success completes a login only when the token carries a username and a
                        // profile is found for it. Otherwise the token manager is cleared and true
                        // is returned. Example: a token with a blank username goes straight to
                        // ClearAsync and returns true.
                        if (!string.IsNullOrWhiteSpace(token.Username))
                        {
                            var profile = await _usersService.GetUserProfileByPhoneNumberAsync(token.Username, cancellationToken);

                            if (profile != null)
                            {
                                await DoOnUserProfileAvailableAsync(profile, cancellationToken);
                                return false;
                            }
                        }
                        await _tokenManager.ClearAsync();
                        return true;
                    // Any other result breaks out and reaches the final return true without
                    // clearing tokens.
                    default:
                        break;
                }
            }
            catch
            {
                // An exception anywhere in the chain, including inside
                // DoOnUserProfileAvailableAsync, clears the token manager and asks for Login.
                await _tokenManager.ClearAsync();
                return true;
            }
            return true;
        }

        /// <summary>
        /// Completes a biometric login for a fetched profile. It confirms the device record, sets
        /// login state and experiment values on shared parameters and globals, refreshes the device
        /// token and role configuration, runs device binding, then prefetches dashboard data and
        /// picks the next page. Several branches navigate and return early, so the order of these
        /// steps decides which later steps run.
        /// </summary>
        private async Task DoOnUserProfileAvailableAsync(UserProfile userProfile, CancellationToken cancellationToken)
        {
            EventTracker?.Log("v2_login_profile_by_biometrics");
            var deviceFetched = await ConfirmDeviceAsync(userProfile, cancellationToken);

            if (!deviceFetched)
            {
                return;
            }

            NavigationServiceParameters.Dashboard_ShowPopup = true;
            NavigationServiceParameters.IsUserLoggedIn = true;

            NavigationServiceParameters.PartnerLogoUrl = userProfile?.PartnerLogoUrl;

            // The video buffer limit is overwritten only when the remote string parses as an int.
            // For example, "30" sets it to 30, while an empty or non-numeric value keeps the
            // previous global value.
            var timeOutLimitKey = FirebaseRemoteConfiguration.GetKey("video_timeout_limit_in_seconds");
            var maxBufferingTimeStr = await _remoteConfigurationService?.GetStringAsync(timeOutLimitKey);
            if(int.TryParse(maxBufferingTimeStr, out var maxBufferingTime))
            {
                Globals.MAX_VIDEO_BUFFER_TIME_IN_SEC = maxBufferingTime;
            }

            // The original phone number and device token are kept aside because the profile fields
            // are overwritten below. The originals are needed for both formats and for the token
            // comparison.
            var actualPhoneNumber = userProfile.PhoneNumber;
            var deviceToken = userProfile.DeviceToken;

            // For the login event the profile briefly carries the EvvaDor-formatted number and the
            // current push token. The number is switched to the API format before caching, so the
            // cached profile holds the API format.
            var formattedPhoneForEvvaDor = PhoneNumberHelpers.FormatUaePhoneNumberForEvvaDor(actualPhoneNumber);

            userProfile.PhoneNumber = formattedPhoneForEvvaDor;
            userProfile.DeviceToken = PushNotificationHelpers.PushNotificationToken;
            if (Language != null)
            {
                userProfile.DraraRixLanguage = Language.Culture;
            }

            EventTracker?.OnUserLogin(userProfile);

            userProfile.PhoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(actualPhoneNumber);

            // Sync profile to cache and refresh device token.

            var latestDeviceToken = PushNotificationHelpers.GetFcmNotificationsToken();
            // The cached profile gets the token from GetFcmNotificationsToken. The server is
            // updated only when that token differs, ignoring case, from the token the profile
            // arrived with. For example, "abc" against "ABC" counts as unchanged.
            userProfile.DeviceToken = latestDeviceToken;
            await _usersService.SaveUserProfileToCacheAsync(userProfile, cancellationToken);

            if (!StringsHelpers.EqualsCI(latestDeviceToken, deviceToken))
            {
                await _usersService.UpdateDeviceTokenAsync(latestDeviceToken, cancellationToken);
            }

            // Role configuration is updated after the profile is cached and before the experiment
            // and device binding steps.
            await _usersService.UpdateUserRoleConfigurationAsync(userProfile.Role, cancellationToken);


            // Experiment handling runs only on Android. On other platforms the stories and gold
            // incentive values are left as they were.
            if (Globals.DevicePlatform == DevicePlatform.Android)
            {
                // Finds the MoneyTransfer experiment group and its stories experiment by
                // case-insensitive name.
                var moneyTransferExperimentGroup = userProfile?.ExperimentGroups?.First(group => StringsHelpers.EqualsCI(group.FeatureName, "MoneyTransfer"));
                var mtStoriesExperiment = moneyTransferExperimentGroup?.Experiments?.First(experiment => StringsHelpers.EqualsCI(experiment.Name, "MoneyTransferStories_Revamp"));

                // Stories are enabled only for users with no money transfer transactions (a null
                // count counts as 0) who are in group A. Example: count 0 with GroupCode "a" gives
                // true and group "a"; count 2 gives false and a null group.
                NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled = ((userProfile?.MoneyTransferTransactionsCount ?? 0) <= 0) &&
                                                                               mtStoriesExperiment != null && StringsHelpers.EqualsCI(mtStoriesExperiment.GroupCode, "A");

                NavigationServiceParameters.MoneyTransfer.MTStoriesExperimentGroup = (userProfile?.MoneyTransferTransactionsCount ?? 0) <= 0 &&
                                                                                     mtStoriesExperiment != null && StringsHelpers.EqualsCI(mtStoriesExperiment.GroupCode, "A") ? mtStoriesExperiment.GroupCode : null;

                // Multimedia is fetched with a forced refresh only when stories are enabled.
                // Otherwise it is set to null, so no earlier value remains.
                if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
                {
                    NavigationServiceParameters.MoneyTransfer.MTStoriesMultimedia = await _lookupService.GetMoneyTransferStoriesMultimediaAsync(cancellationToken, forceRefresh: true, MT_STORIES_FEATURE_ID);
                }
                else
                {
                    NavigationServiceParameters.MoneyTransfer.MTStoriesMultimedia = null;
                }

                var goldIncentiveExperiment = moneyTransferExperimentGroup?.Experiments?.First(experiment => StringsHelpers.EqualsCI(experiment.Name, "GoldIncentiveAcquisition"));

                // The gold incentive is on for groups A or B, ignoring case, and off when the
                // experiment is missing. For example, "b" gives true and "C" gives false. The
                // group code and the profile's expiry date are stored next to it.
                Globals.MoneyTransfer.IsGoldIncentiveEnabled = goldIncentiveExperiment != null ?
                                                               StringsHelpers.EqualsCI(goldIncentiveExperiment.GroupCode, "A") ||
                                                               StringsHelpers.EqualsCI(goldIncentiveExperiment.GroupCode, "B")
                                                               : false;
                Globals.MoneyTransfer.GoldIncentiveExperimentGroup = goldIncentiveExperiment?.GroupCode;
                Globals.MoneyTransfer.GoldIncentiveExpiryDate = userProfile.MtGoldIncentiveExpiryDate;

                // Only when the eligibility helper returns true is the experiment's first
                // multimedia URL passed on as the acquisition video.
                if (MoneyTransferHelpers.GetGoldIncentiveEligibility())
                {
                    var goldIncentiveMultimedia = goldIncentiveExperiment?.Multimedias?.First();
                    NavigationServiceParameters.MoneyTransfer.GoldIncentiveAcquisitionVideoUrl = goldIncentiveMultimedia?.Url;
                }

                moneyTransferExperimentGroup = null;
            }
            await LoginHelpers.LogDeviceNetworkStatus();
            await LoginHelpers.LogExperimentEvents(cancellationToken);

            // This flag is separate from the enable_device_binding flag read in
            // ConfirmDeviceAsync. Its value is logged before any binding work, whether it is on or
            // off.
            var deviceBindingEnabledKey = FirebaseRemoteConfiguration.GetKey("enable_device_binding_V2");
            var deviceBindingEnabled = await _remoteConfigurationService?.GetBooleanAsync(deviceBindingEnabledKey);

            Dictionary<string, string> deviceBindingDict = new Dictionary<string, string>()
            {
                { "device_binding_enabled", deviceBindingEnabled.ToString() }
            };
            EventTracker?.Log("device_binding_firebase_flag_status", deviceBindingDict);
            // Stays false unless the server reports NoDevice. It feeds the device_type field of
            // the success event.
            bool isDeviceNew = false;

            if (deviceBindingEnabled)
            {
                // When the device id is empty, validation is skipped and only an event is logged.
                // The flow then continues to the success event and the dashboard steps.
                var deviceId = await _platformService.GetDeviceUniqueIdAsync().ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(deviceId))
                {
                    var validateDeviceIdResult = await _userDeviceService.ValidateUniqueDeviceId(deviceId, cancellationToken);
                    LoginHelpers.LogDeviceBindingValidationStatusEvent(validateDeviceIdResult?.ValidationStatus);

                    // An Invalid status routes to re-verification based on the profile's
                    // DeviceBinding UI action. ATMPin goes to a card code or video helper page,
                    // and OTP goes to the code page. A blank flow, or no UI actions, shows a
                    // generic error and returns here. Any other flow value falls through, and the
                    // login continues.
                    if (StringsHelpers.EqualsCI(validateDeviceIdResult.ValidationStatus, "Invalid"))
                    {
                        if (userProfile.UIActions.Any())
                        {
                            var flow = userProfile.UIActions.First(action => StringsHelpers.EqualsCI(action.Feature, "DeviceBinding"))?.Flow;

                            if (!string.IsNullOrWhiteSpace(flow))
                            {
                                if (StringsHelpers.EqualsCI(flow, "ATMPin"))
                                {
                                    var deviceBindingVideoEnabledKey = FirebaseRemoteConfiguration.GetKey("enable_device_binding_video");
                                    var deviceBindingVideoEnabled = await _remoteConfigurationService?.GetBooleanAsync(deviceBindingVideoEnabledKey);
                                    // Example: with the video flag true, the user goes to
                                    // DeviceBindingVideoHelper and the validation response is
                                    // handed over with the CVV video flag off. With it false, the
                                    // user goes to CardSecurityCode without those parameters.
                                    var navigationKey = deviceBindingVideoEnabled
                                                        ? "DeviceBindingVideoHelper"
                                                        : "CardSecurityCode";
                                    if (deviceBindingVideoEnabled)
                                    {
                                        NavigationServiceParameters.DeviceBinding.DeviceBindingValidationResponse = validateDeviceIdResult;
                                        NavigationServiceParameters.DeviceBinding.IsDeviceBindingCvvVideo = false;
                                    }

                                    NavigationServiceParameters.WizardFlow = "DeviceBinding";
                                    await NavigateToAsync(navigationKey, NavigationLink.Simple);
                                    return;
                                }
                                else if (StringsHelpers.EqualsCI(flow, "OTP"))
                                {
                                    NavigationServiceParameters.OTPReason = "DeviceBinding";
                                    // The phone number is already in API format at this point, set
                                    // earlier in this method.
                                    NavigationService.AddParameter("PhoneNumber", userProfile.PhoneNumber);
                                    await NavigateToAsync("OtpCode", NavigationLink.Simple);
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
                    else if (StringsHelpers.EqualsCI(validateDeviceIdResult.ValidationStatus, "NoDevice"))
                    {
                        // NoDevice means no binding exists yet. The id is saved with the flag
                        // argument true, and on iOS it is also written to secure storage under
                        // UniqueDeviceId. Save failures are swallowed and leave isDeviceNew true.
                        try
                        {
                            // if there a device available for some user, it is going to be bound after sets the flag
                            // that's why we can not move this after the SaveUniqueDeviceId method was invoked
                            isDeviceNew = true;
                            await _userDeviceService.SaveUniqueDeviceId(deviceId, cancellationToken, true);

                            if (Globals.DevicePlatform.Equals(DevicePlatform.iOS))
                            {
                                //This save is for portrait exception of BindingFlow
                                await _secureStorage.SetAsync("UniqueDeviceId", deviceId).ConfigureAwait(false);
                            }
                        }
                        catch
                        {
                        }
                    }
                    validateDeviceIdResult = null;
                }
                else
                {
                    EventTracker?.Log("device_binding_empty_device_Id");
                }

                deviceId = null;

            }

            // The success event reports new or existing device, and KYC availability from the
            // profile's verified flag.
            Dictionary<string, string> postLoginV2EventData = new Dictionary<string, string>()
            {
                { "device_type", isDeviceNew ? "NewDevice" : "ExistingDevice" },
                { "KYC_available", userProfile.IsVerified ? Strings.KYC_Available : Strings.KYC_Not_Available }
            };
            EventTracker?.Log("v2_login_bio_success", postLoginV2EventData);

            // A profile that requires a password reset goes only to NewPassword in the
            // ResetPassword flow and skips the prefetch below.
            if (userProfile.RequiresPasswordReset)
            {
                NavigationServiceParameters.WizardFlow = "ResetPassword";
                await NavigateToAsync("NewPassword");
            }
            else
            {
                // The prefetches run one after another. Each helper catches exceptions from its
                // service call, so one failed fetch does not stop the others or the navigation
                // that follows.
                await GetCardBalanceAsync(cancellationToken);
                await GetLatestCardTransactionsAsync(cancellationToken);
                await GetDashboardQuickActionsAsync(cancellationToken);
                await LoadSecurityAlertsSubscriptionAsync(cancellationToken);
                await TryGetMoneyTransferLoyaltyDetailsAsync(cancellationToken);

                // When the security SMS check returns true, this method stops without any further
                // navigation.
                var securitySMSSpotlight = await LoginHelpers.CheckAndNavigateToSecuritySMSAwarenessAsync(userProfile, cancellationToken);

                if (securitySMSSpotlight)
                {
                    return;
                }

                // Destination priority is a pending deep link first, then the ATM PIN page with
                // origin Login, then the login video or dashboard helper.
                if (!string.IsNullOrWhiteSpace(NavigationServiceParameters.DeepLink))
                {
                    await _deepLinkingService.HandleDeepLinkAsync(NavigationServiceParameters.DeepLink, cancellationToken);
                }
                else if (userProfile.AtmPinPopupEnabled)
                {
                    NavigationServiceParameters.PinReveal.Origin = "Login";
                    await NavigateToAsync("SeeAtmPinNow");
                }
                else
                {
                    await LoginHelpers.ShowLoginVideoOrNavigateToDashboardAsync(cancellationToken);
                }
            }
        }

        /// <summary>
        /// Forced-refresh fetch of the card balance. Errors are swallowed without being reported to
        /// the event tracker, unlike the helpers below.
        /// </summary>
        private async Task GetCardBalanceAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _usersService.GetCardBalanceDetailsAsync(true, cancellationToken);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Forced-refresh fetch of the latest card transactions. Errors go to the event tracker
        /// instead of stopping the login.
        /// </summary>
        private async Task GetLatestCardTransactionsAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _usersService.GetLatestCardTransactionsAsync(true, cancellationToken);
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Forced-refresh fetch of the dashboard sections. Errors are reported to the event
        /// tracker.
        /// </summary>
        private async Task GetDashboardQuickActionsAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _quickActionsService.GetDashboardSectionsAsync(cancellationToken, forceRefresh: true);
            }
            catch(Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Loads the user's subscriptions. Errors are reported to the event tracker when one is
        /// present.
        /// </summary>
        private async Task LoadSecurityAlertsSubscriptionAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _subscriptionsService.GetUserSubscriptionsAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Stores the videos list from the subscription details in navigation parameters, or null
        /// when the response is null. Errors are swallowed.
        /// </summary>
        private async Task GetILOESubscriptionDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                NavigationServiceParameters.ILOE.VideosList = (await _iloeService.GetILOESubscriptionDetailsV2Async(cancellationToken))?.VideosList;
            }
            catch
            {
            }
         }

        /// <summary>
        /// Reconciles the server's device id with the locally stored one when the
        /// enable_device_binding flag is on. Example: profile "X" with local "X" does nothing. An
        /// empty local value sends the profile's user id as the device id and then stores it
        /// locally. Local "Y" with profile "X" sends "Y" without a local write. Errors are
        /// swallowed, and true is returned in every case.
        /// </summary>
        private async Task<bool> ConfirmDeviceAsync(UserProfile userProfile, CancellationToken cancellationToken)
        {
            var deviceBindingEnabledKey = FirebaseRemoteConfiguration.GetKey("enable_device_binding");
            var deviceBindingEnabled = await _remoteConfigurationService.GetBooleanAsync(deviceBindingEnabledKey);

            if (deviceBindingEnabled)
            {
                try
                {
                    // Make sure user is still on his or her original device

                    var deviceIdInUserProfile = userProfile.DeviceId;
                    var deviceIdSavedLocally = await _secureStorage.GetAsync("DeviceId").ConfigureAwait(false);

                    if (string.IsNullOrWhiteSpace(deviceIdInUserProfile) || !StringsHelpers.EqualsCI(deviceIdSavedLocally, deviceIdInUserProfile))
                    {
                        var isDeviceAssigned = !string.IsNullOrWhiteSpace(deviceIdSavedLocally);
                        var newDeviceId = isDeviceAssigned ? deviceIdSavedLocally : userProfile.Id;

                        // The model field joins manufacturer, model and device name, passed
                        // through GetValidHttpHeaderValue before it is sent.
                        var updateUserDeviceInfoRequest = new UpdateUserDeviceInfoRequest
                        {
                            DeviceId = newDeviceId,
                            Model = StringsHelpers.GetValidHttpHeaderValue($"{DeviceInfo.Manufacturer} {DeviceInfo.Model} {DeviceInfo.Name}"),
                            UserId = userProfile.Id,
                        };

                        await _usersService.UpdateUserDeviceInfoAsync(updateUserDeviceInfoRequest, cancellationToken);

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
            return true;
        }

        /// <summary>
        /// Forced-refresh fetch of the money transfer loyalty details, the last step of the
        /// dashboard prefetch.
        /// </summary>
        private async Task TryGetMoneyTransferLoyaltyDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(true, cancellationToken);
            }
            catch
            {
                // Do not stop flow if call fails
            }
        }

        /// <summary>
        /// Shows the Generic error, then opens this page again. Device binding uses it when it
        /// cannot choose a flow.
        /// </summary>
        private async Task ShowGenericErrorAndNavigateToIntroductivePageAsync(CancellationToken cancellationToken)
        {
            await ErrorHandler.HandleErrorAsync("Generic", cancellationToken);
            await NavigateToAsync("IntroductivePage", NavigationLink.Simple);
        }

    }
}
