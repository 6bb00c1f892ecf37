/*
 * Decides which screen follows a successful sign-in and logs analytics events along the way.
 * NavigateToDashboardAsync is the main path. It logs the login result and sends users who need a
 * password reset to the new-password screen. It then prefetches card, dashboard, subscription and
 * loyalty data, where a failure never stops navigation, and hands off to a pending deep link if
 * there is one. Otherwise it may ask the user to enable biometric login. When no biometric screen
 * is pushed, DoOnBiometricsUnavailableAsync tries the security SMS screens, then the ATM PIN
 * screen, then ShowLoginVideoOrNavigateToDashboardAsync. The steps pass data to the next page
 * through the static NavigationServiceParameters and keep per-device counters in secure storage.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Biometrics;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Core.Services.MiddleNav;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Core.Services.Ui;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Biometrics;
using Xamarin.Essentials;

namespace BelteZo.Core.Helpers
{
    public static class LoginHelpers
    {
        /// <summary>
        /// Chooses the first post-login screen. The order is: the rates experiment video, then the
        /// Android login video, then the DraraRix Plus video, then the security SMS screens, then the
        /// dashboard. Each branch that navigates returns, so only one screen is pushed per call.
        /// </summary>
        public static async Task ShowLoginVideoOrNavigateToDashboardAsync(CancellationToken cancellationToken)
        {
            // Both video parameters are cleared on every call, so a page never sees a URL or
            // experiment left over from an earlier sign-in. Only the Android branch below sets
            // them again.
            NavigationServiceParameters.LoginVideoUrl = string.Empty;
            NavigationServiceParameters.LoginVideoExperiment = null;

            var navigationService = Container.Current.Resolve<INavigationService>();
            // The cached profile is read once here and reused for the Android experiment lookup
            // and for the security SMS check near the end.
            var userProfile = await Container.Current.Resolve<IUsersService>().GetUserProfileFromCacheAsync(cancellationToken);

            // The result is true only when remote config enables the feature, the user is in one
            // of three rates groups, the stored view count is still within the configured limit,
            // and the profile has a login video URL. For an eligible user the helper also
            // increments the view count, even when it goes on to return false.
            var checkAndLoadRatesLogingVideoExperiment = await CheckAndLoadRatesLoginVideoExperiment(cancellationToken, navigationService);
            if (checkAndLoadRatesLogingVideoExperiment)
            {
                // This branch only pushes the rates video page. It skips SetLoginCount, the
                // QuavoZo check and the security SMS screens, so none of those counters move on
                // this sign-in.
                await ExecuteRatesExperimentVideo(cancellationToken);
            }
            else
            {
                // Check video eligibility
                if (Globals.DevicePlatform == DevicePlatform.Android)
                {
                    // The login video experiment is only checked on Android. On other platforms
                    // the flow goes straight to the login count and the DraraRix Plus check.
                    var experimentGroup = userProfile.ExperimentGroups?.First(g => g.FeatureName.EqualsCI("Login"));
                    // The experiment comes from the Login feature group and is matched on its
                    // Name, not its FeatureName. If either lookup yields null, videoExperiment
                    // stays null and the flow falls through to the login counter.
                    var videoExperiment = experimentGroup?.Experiments?.First(e => e.Name.EqualsCI("LoginVideo"));

                    // The video needs both the experiment and a non-blank URL on the profile. If
                    // either is missing, the Android check ends and the shared path below runs.
                    if (videoExperiment != null && !string.IsNullOrWhiteSpace(userProfile.LoginVideoUrl))
                    {
                        // The list stored under LoginExperimentVideoUrls stops a URL that is
                        // already in it from playing again. This method only reads the list and
                        // never adds to it.
                        var urlLoginVideos = await Container.Current.Resolve<ISecureStorage>().GetAsync<List<string>>("LoginExperimentVideoUrls").ConfigureAwait(false);
                        // Comparing with != true covers two cases at once. A null list gives null,
                        // and a list without the URL gives false; both differ from true, so the
                        // video plays. Only a list that contains the URL skips it.
                        if (urlLoginVideos?.Contains(userProfile.LoginVideoUrl) != true)
                        {
                            // These two parameters carry the chosen experiment and its URL to the
                            // LoginVideo page that is pushed next.
                            NavigationServiceParameters.LoginVideoExperiment = videoExperiment;
                            NavigationServiceParameters.LoginVideoUrl = userProfile.LoginVideoUrl;

                            var logProperties = new Dictionary<string, string>()
                            {
                                { "video_url", userProfile.LoginVideoUrl }
                            };
                            // The eligibility event is logged before navigation, so it is recorded
                            // even if the push itself fails.
                            MonitoringHelpers.LogEvent("login_video_eligible", logProperties);

                            await navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                                "LoginVideo", NavigationLink.Root);

                            // Returning here skips SetLoginCount, so a sign-in that plays the
                            // login video does not advance the DraraRix Plus counter.
                            return;
                        }
                    }
                }

                // The counter is incremented before CheckAndLoadQuavoZoExperiment reads it. The
                // first counted sign-in therefore reads 1, not 0.
                await SetLoginCount().ConfigureAwait(false);

                // Check DraraRix Plus video eligibility
                var checkLoginForMRVideoExperiment = await CheckAndLoadQuavoZoExperiment(cancellationToken, navigationService);

                // A false result means either that the DraraRix Plus video page was already pushed or
                // that the check failed. Both cases skip the dashboard here.
                if (checkLoginForMRVideoExperiment)
                {
                    // CheckAndNavigateToSecuritySMSAwarenessAsync returns true only when it has
                    // already pushed a security SMS page. In that case the dashboard push is
                    // skipped, which keeps this call to a single navigation.
                    if (!await CheckAndNavigateToSecuritySMSAwarenessAsync(userProfile, cancellationToken))
                    {
                        await navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                                "Dashboard", NavigationLink.Root);
                    }
                }
            }
        }

        /// <summary>
        /// This helper decides whether the rates video plays. Example with a limit of 5: a stored
        /// count of 4 becomes 5, 5 &lt;= 5 holds, and the video shows. On the next eligible sign-in
        /// the count becomes 6 and the video stops. The count is stored per device under one fixed
        /// key, so it does not reset when a different user signs in.
        /// </summary>
        private static async Task<bool> CheckAndLoadRatesLoginVideoExperiment(CancellationToken cancellationToken, INavigationService navigationService)
        {
            var eligible = false;
            var showRatesLoginVideo = false;
            var remoteConfigurationService = Container.Current.Resolve<IRemoteConfigurationService>();
            var isRatesLoginVideoEnabledKey = FirebaseRemoteConfiguration.GetKey("enable_mr_rates_login_video");
            
            var isRatesLoginVideoEnabled = await remoteConfigurationService.GetBooleanAsync(isRatesLoginVideoEnabledKey);
            // The profile is fetched from the cache again instead of being passed in. A null
            // profile leaves eligible false, so the method returns false without touching the
            // counter.
            var userProfile = await Container.Current.Resolve<IUsersService>()?.GetUserProfileFromCacheAsync(cancellationToken);

            if (isRatesLoginVideoEnabled)
            {
                // The profile must have at least one UI action before any experiment is examined.
                // The actions themselves are not inspected here.
                if (userProfile != null && userProfile.UIActions.Any())
                {
                    // Both the group and the experiment are matched on FeatureName MobileRecharge.
                    // The experiment's Name then acts as the group code that decides eligibility.
                    var groups = userProfile?.ExperimentGroups?.First(group => group.FeatureName.EqualsCI("MobileRecharge"));
                    var experiment = groups?.Experiments?.First(experiment => experiment.FeatureName.EqualsCI("MobileRecharge"));

                    if (experiment != null)
                    {
                        var logProperties = new Dictionary<string, string>()
                        {
                            ["RatesExperimentCheckGroup"] = experiment?.Name
                        };
                        // This event is logged for any experiment found, including names outside
                        // the three rates groups. Such users are logged but not made eligible.
                        MonitoringHelpers.LogEvent("rates_experiment_check_group", logProperties);

                        // Only these three names qualify, so users in the control group also see
                        // the video.
                        eligible = experiment?.Name is "RatesExperiment_Mid"
                                        or "RatesExperiment_Best"
                                        or "RatesExperiment_Control";
                    }
                }

                if (eligible)
                {
                    // The counter is incremented before it is read back, so the first eligible
                    // sign-in compares 1 against the limit. The increment happens even when the
                    // URL check below then fails.
                    await SetMobileRechargeLoginVideoCount().ConfigureAwait(false);

                    var loginVideoCountStorage = await Container.Current.Resolve<ISecureStorage>().GetIntegerAsync("MobileRechargeLoginVideoCount", 0).ConfigureAwait(false);

                    var ratesLoginExperimentRemoteConfigInteractionCount = await RatesLoginExperimentVideoCount(remoteConfigurationService);

                    // With the default limit of 5, eligible sign-ins 1 through 5 show the video
                    // and the sixth onward do not. A blank LoginVideoUrl blocks the video at any
                    // count.
                    if (loginVideoCountStorage <= ratesLoginExperimentRemoteConfigInteractionCount
                        && !string.IsNullOrWhiteSpace(userProfile?.LoginVideoUrl))
                    {
                        showRatesLoginVideo = true;
                    }
                }
            }

            return showRatesLoginVideo;
        }

        /// <summary>
        /// Reads the view limit for the rates video. A missing, blank, non-numeric or zero value
        /// gives 5. Examples: "3" gives 3, "0" gives 5 and "abc" gives 5. A negative number is
        /// returned as is, and since the caller's counter is at least 1 by then, the &lt;=
        /// comparison never holds.
        /// </summary>
        private static async Task<int> RatesLoginExperimentVideoCount(IRemoteConfigurationService remoteConfigurationService)
        {
            var key = FirebaseRemoteConfiguration.GetKey("mr_rates_experiment_count");
            var ratesInteraction = await remoteConfigurationService?.GetStringAsync(key);
            int ratesLoginExperimentRemoteConfigInteractionCount = 5;
            if (!string.IsNullOrWhiteSpace(ratesInteraction) && int.TryParse(ratesInteraction, out int interactionCount))
            {
                ratesLoginExperimentRemoteConfigInteractionCount = interactionCount == 0 ? 5 : interactionCount;
            }

            return ratesLoginExperimentRemoteConfigInteractionCount;
        }

        #region DraraRix Plus Experiment
        /// <summary>
        /// Returns false when the DraraRix Plus video page was pushed or an error occurred, and true
        /// otherwise. The caller treats true as "continue to the security screens or the
        /// dashboard".
        /// </summary>
        private static async Task<bool> CheckAndLoadQuavoZoExperiment(CancellationToken cancellationToken, INavigationService navigationService)
        {
            // Check eligibility
            bool eligible = true;
            // eligible starts true, so any path that neither navigates nor throws lets the caller
            // continue. Those paths are: no experiment, a login count off the cadence, an active
            // membership, or an unsuccessful response.
            try
            {
                var usersService = Container.Current.Resolve<IUsersService>();
                var secureStorage = Container.Current.Resolve<ISecureStorage>();
                var quavoZoService = Container.Current.Resolve<IQuavoZoService>();
                var remoteConfigurationService = Container.Current.Resolve<IRemoteConfigurationService>();

                var userProfile = await usersService?.GetUserProfileFromCacheAsync(cancellationToken);

                var experimentGroup = userProfile?.ExperimentGroups?.First(group => group.FeatureName.EqualsCI("QuavoZo"));
                var experiment = experimentGroup?.Experiments?.First(experiment => experiment.Name.EqualsCI("QuavoZo"));

                // This reads the LoginCount the caller has just incremented with SetLoginCount.
                // ClearLoginCount sets it back to 0, after which the next sign-in reads 1 and the
                // video is due again.
                var loginCountStorage = await secureStorage.GetIntegerAsync("LoginCount", 0).ConfigureAwait(false);

                var quavoZoRemoteConfigInteractionCount = await QuavoZoLoginVideoCount(remoteConfigurationService);
                // The video is due on the first counted sign-in and on every multiple of the
                // configured count. With the default of 4, sign-ins 1, 4, 8, 12 and so on qualify.
                // A zero divisor cannot reach this modulo because QuavoZoLoginVideoCount never
                // returns 0.
                if (experiment != null && (loginCountStorage % quavoZoRemoteConfigInteractionCount == 0 || loginCountStorage == 1))
                {
                    // The details call is made only when the cadence matches, so most sign-ins
                    // make no extra request.
                    var quavoZoData = await quavoZoService?.GetQuavoZoDetails(cancellationToken);
                    // The response is stored for the video page before its success is checked, so
                    // the parameter also holds unsuccessful responses.
                    NavigationServiceParameters.QuavoZo.ValuePropsResponse = quavoZoData;
                    // Only a successful response for a user without an active DraraRix Plus
                    // membership leads to the video. Active members and failed responses keep
                    // eligible set to true.
                    if (quavoZoData.Successful && !quavoZoData.Data.IsActive)
                    {
                        // eligible is set to false before the push. If the navigation throws, the
                        // catch sets it false again, so the result is the same either way.
                        eligible = false;
                        await navigationService?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, "QuavoZoVideoHelper", NavigationLink.Root);
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch covers the profile lookup, the storage read, the details call and the
                // navigation. The error is logged and the caller treats the false result like a
                // pushed page.
                await MonitoringHelpers.ErrorAsync(ex);
                eligible = false;
            }
            finally
            {
                // The finally block runs on every exit, so the eligibility event always records
                // the final value, including false after an exception.
                var logProperties = new Dictionary<string, string>()
                {
                    ["isEligible"] = eligible.ToString()
                };
                MonitoringHelpers.LogEvent("Quavozo_login_video_eligibility_status", logProperties);
            }

            return eligible;
        }

        /// <summary>
        /// The divisor for the DraraRix Plus cadence. A missing, blank, non-numeric or zero value
        /// becomes 4, which keeps the modulo above from dividing by zero.
        /// </summary>
        private static async Task<int> QuavoZoLoginVideoCount(IRemoteConfigurationService remoteConfigurationService)
        {
            var key = FirebaseRemoteConfiguration.GetKey("drararix_plus_login_video_display_count");
            var quavoZoLoginRemoteConfigInteraction = await remoteConfigurationService?.GetStringAsync(key);
            int quavoZoLoginRemoteConfigInteractionCount = 4;
            // Examples: "6" gives 6, while "0" and "x" give 4. A negative value such as "-2"
            // passes through; C# % uses the divisor's absolute value for the check, so it behaves
            // like 2.
            if (!string.IsNullOrWhiteSpace(quavoZoLoginRemoteConfigInteraction) && int.TryParse(quavoZoLoginRemoteConfigInteraction, out var interactionCount))
            {
                quavoZoLoginRemoteConfigInteractionCount = interactionCount == 0 ? 4 : interactionCount;
            }
            return quavoZoLoginRemoteConfigInteractionCount;
        }
        #endregion

        /// <summary>
        /// This is the entry point once sign-in succeeds. A null profile is replaced by the cached
        /// one. The order matters: the login event and the password-reset check come first, the
        /// prefetches run before any deep link or biometric screen, and the biometric prompt logic
        /// runs only when biometric login is not already on.
        /// </summary>
        public static async Task NavigateToDashboardAsync(UserProfile userProfile, CancellationToken cancellationToken)
        {
            var usersService = Container.Current.Resolve<IUsersService>();
            userProfile ??= await usersService.GetUserProfileFromCacheAsync(cancellationToken);

            var navigationService = Container.Current.Resolve<INavigationService>();
            var secureStorage = Container.Current.Resolve<ISecureStorage>();

            // The username saved earlier is compared further down with the current phone number in
            // short format. A mismatch points to a different account on this device.
            var previousUsername = await secureStorage.GetAsync("Username").ConfigureAwait(false);
            var currentUsername = PhoneNumberHelpers.FormatUaePhoneNumberShort(userProfile.PhoneNumber);
            // This flag is read once. It picks the success event name and decides whether the
            // biometric block below runs at all.
            var isBiometricLogin = await secureStorage.GetBooleanAsync("IsBiometricLoginEnabled", false).ConfigureAwait(false);

            // The login event carries a fixed device_type value and whether the profile is
            // verified.
            var kycLog = new Dictionary<string, string>()
            {
                ["device_type"] = "DeviceChange",
                ["KYC_available"] = userProfile.IsVerified ? Strings.KYC_Available : Strings.KYC_Not_Available
            };

            MonitoringHelpers.LogEvent(isBiometricLogin ? "v2_login_bio_success" : "v2_login_mobile_mobilenumber_success", kycLog);

            // A required password reset takes precedence over everything else: no prefetch, deep
            // link or biometric step runs. WizardFlow is set for the page that follows.
            if (userProfile.RequiresPasswordReset)
            {
                NavigationServiceParameters.WizardFlow = "ResetPassword";

                await navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                    "NewPassword", NavigationLink.Root);

                return;
            }


            // The five prefetches run one after another, and each catches its own exception. A
            // failing service therefore delays navigation but never blocks it.
            await GetCardBalanceAsync(cancellationToken);
            await GetLatestCardTransactionsAsync(cancellationToken);
            await GetDashboardQuickActionsAsync(cancellationToken);
            await LoadSecurityAlertsSubscriptionAsync(cancellationToken);
            await TryGetMoneyTransferLoyaltyDetailsAsync(cancellationToken);

            // A pending deep link takes over navigation after the prefetches. The biometric
            // prompt, the security screens and the video or dashboard routing are all skipped. The
            // deep link value is not cleared here.
            if (!string.IsNullOrWhiteSpace(NavigationServiceParameters.DeepLink))
            {
                await Container.Current.Resolve<IDeepLinkingService>().HandleDeepLinkAsync(NavigationServiceParameters.DeepLink, cancellationToken);
                return;
            }

            // Check if biometric login enabled
            if (!isBiometricLogin)
            {
                // Check biometrics are available
                var remoteConfigurationService = Container.Current.Resolve<IRemoteConfigurationService>();
                var key = FirebaseRemoteConfiguration.GetKey("enable_biometrics");
                var isBiometricLoginEnabled = await remoteConfigurationService.GetBooleanAsync(key);
                // When remote config turns biometrics off, the prompt is skipped and the fallback
                // chain runs straight away.
                if (!isBiometricLoginEnabled)
                {
                    await DoOnBiometricsUnavailableAsync(userProfile, cancellationToken);
                    return;
                }

                var availability = Container.Current.Resolve<IBiometricsService>().GetBiometricsAvailability();
                // Available, NoneEnrolled and NoKeyguard enter the prompt logic. Any other
                // availability falls through to the fallback call at the end of the method.
                if (availability == BiometricsAvailability.Available || availability == BiometricsAvailability.NoneEnrolled
                    || availability == BiometricsAvailability.NoKeyguard)
                {
                    // Check whether we prompt the user to enable the feature
                    // First we check whether the user enabled it at any point in time
                    if (availability == BiometricsAvailability.NoneEnrolled || availability == BiometricsAvailability.NoKeyguard)
                    {
                        // With no enrolled biometric or no device lock, false is written to
                        // storage and the prompt logic below still runs.
                        isBiometricLoginEnabled = false;
                        await secureStorage.SetAsync("IsBiometricLoginEnabled", false).ConfigureAwait(false);
                    }
                    else
                    {
                        isBiometricLoginEnabled = await secureStorage.GetBooleanAsync("IsBiometricLoginEnabled", false).ConfigureAwait(false);
                    }

                    if (!isBiometricLoginEnabled)
                    {
                        var loginPermissionData = await secureStorage.GetAsync<BiometricsPrompt>("BiometricLoginPermissionPrompt").ConfigureAwait(false);
                        // The prompt counter belongs to one user. A record saved for a different
                        // user is discarded, so a new account starts counting from zero.
                        if (loginPermissionData?.UserId != userProfile.Id)
                        {
                            loginPermissionData = null;
                        }

                        // Worked example: with no record the count is 0, the prompt is shown and 1
                        // is stored. The next sign-in stores 2 and shows it again. The third reads
                        // 2 and goes to the fallback chain instead. On this path a user is
                        // prompted at most twice.
                        var currentCount = loginPermissionData?.Count ?? 0;
                        if (currentCount == 2)
                        {
                            await DoOnBiometricsUnavailableAsync(userProfile, cancellationToken);
                        }
                        else
                        {
                            loginPermissionData ??= new BiometricsPrompt
                            {
                                UserId = userProfile.Id
                            };

                            loginPermissionData.Count = currentCount + 1;

                            // The updated count is saved before the permission page is pushed.
                            await secureStorage.SetAsync("BiometricLoginPermissionPrompt", loginPermissionData).ConfigureAwait(false);
                            await navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                                "BiometricLoginPermission", NavigationLink.Root);
                        }

                        // This return covers both the prompt and the fallback branch, so the
                        // fallback call at the end of the method is not reached a second time.
                        return;
                    }

                    // If biometric login turns out to be enabled and the stored username differs
                    // from the current one, the device confirmation screen is shown. An empty
                    // stored username skips this check.
                    if (!string.IsNullOrWhiteSpace(previousUsername) && !previousUsername.Equals(currentUsername))
                    {
                        await navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, "BiometricLoginDeviceConfirmation", NavigationLink.Root);
                        return;
                    }
                }
            }

            // Reaching here means biometrics are not available
            await DoOnBiometricsUnavailableAsync(userProfile, cancellationToken);
        }

        /// <summary>
        /// Fallback chain for when no biometric screen was pushed. The security SMS screens come
        /// first. Next is the ATM PIN screen when the profile's flag is set, and otherwise the
        /// video or dashboard chooser.
        /// </summary>
        private static async Task DoOnBiometricsUnavailableAsync(UserProfile userProfile, CancellationToken cancellationToken)
        {
            if(await CheckAndNavigateToSecuritySMSAwarenessAsync(userProfile, cancellationToken))
            {
                return;
            }

            var atmPinPopupEnabled = userProfile.AtmPinPopupEnabled;
            if(atmPinPopupEnabled)
            {
                // Login is recorded as the origin on the PIN reveal parameters before the PIN page
                // is pushed.
                NavigationServiceParameters.PinReveal.Origin = "Login";
                await Container.Current.Resolve<INavigationService>().NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                   "SeeAtmPinNow", NavigationLink.Root);
            }
            else
            {
                // The chooser runs its own security SMS check before pushing the dashboard.
                await ShowLoginVideoOrNavigateToDashboardAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Pushes the rates video page without setting any parameter. The caller has already
        /// cleared LoginVideoUrl.
        /// </summary>
        private static async Task ExecuteRatesExperimentVideo(CancellationToken cancellationToken)
        {
            await Container.Current.Resolve<INavigationService>()?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, "MobileRechargeRatesExperimentVideo", NavigationLink.Root);
        }

        /// <summary>
        /// Loads the card balance ahead of the dashboard. The true flag is passed through to the
        /// service unchanged, and a failure is logged and ignored.
        /// </summary>
        private static async Task GetCardBalanceAsync(CancellationToken cancellationToken)
        {
            try
            {
                await Container.Current.Resolve<IUsersService>()
                     .GetCardBalanceDetailsAsync(true, cancellationToken);
            }
            catch (Exception ex)
            {
                // Do not stop navigation, just log the exception
                // User will be able to trigger it when reaching wallet tab.
                await MonitoringHelpers.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Loads the latest card transactions with the same pass-through flag and the same
        /// log-and-continue handling.
        /// </summary>
        private static async Task GetLatestCardTransactionsAsync(CancellationToken cancellationToken)
        {
            try
            {
                await Container.Current.Resolve<IUsersService>()
                     .GetLatestCardTransactionsAsync(true, cancellationToken);
            }
            catch (Exception ex)
            {
                // Do not stop navigation, just log the exception
                // User will be able to trigger it when reaching wallet tab.
                await MonitoringHelpers.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Loads the dashboard sections. The flag is passed here as the second argument, after the
        /// token.
        /// </summary>
        private static async Task GetDashboardQuickActionsAsync(CancellationToken cancellationToken)
        {
            try
            {
                await Container.Current.Resolve<IQuickActionsService>()
                     .GetDashboardSectionsAsync(cancellationToken, true);
            }
            catch (Exception ex)
            {
                // Do not stop navigation, just log the exception
                // User will be able to trigger it when reaching dashboard tab.
                await MonitoringHelpers.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Loads the user's subscriptions. CheckAndNavigateToSecuritySMSAwarenessAsync later
        /// fetches them again on its own.
        /// </summary>
        private static async Task LoadSecurityAlertsSubscriptionAsync(CancellationToken cancellationToken)
        {
            try
            {
                await Container.Current.Resolve<ISubscriptionsService>().GetUserSubscriptionsAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                // Do not stop navigation, just log the exception
                // User will be able to trigger it when reaching security tab.
                await MonitoringHelpers.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Unlike the other prefetches, a failure here is swallowed without being logged.
        /// </summary>
        private static async Task TryGetMoneyTransferLoyaltyDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Silenty get money transfer loyalty details to setup internal banners
                // Do not stop navigation if it fails
                await Container.Current.Resolve<IMoneyTransferService>().GetMoneyTransferLoyaltyDetailsAsync(true, cancellationToken);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps Invalid, Valid and NoDevice to DeviceChange, ExistingDevice and NewDevice. A null
        /// or blank status logs nothing. Any other status still logs the event, with an empty
        /// device_type.
        /// </summary>
        public static void LogDeviceBindingValidationStatusEvent(string status)
        {
            string deviceType = string.Empty;

            if (string.IsNullOrWhiteSpace(status))
            {
                return;
            }

            if (status.EqualsCI("Invalid"))
            {
                deviceType = "DeviceChange";
            }
            else if (status.EqualsCI("Valid"))
            {
                deviceType = "ExistingDevice";
            }
            else if (status.EqualsCI("NoDevice"))
            {
                deviceType = "NewDevice";
            }

            var logProperties = new Dictionary<string, string>()
            {
                ["device_type"] = deviceType
            };

            MonitoringHelpers.LogEvent("device_binding_device_id_check", logProperties);
        }

        /// <summary>
        /// Runs on Android only. Both experiments are looked up by Name in the MoneyTransfer group,
        /// and each one found is logged with its group code, so zero, one or two events are sent.
        /// </summary>
        internal static async Task LogExperimentEvents(CancellationToken cancellationToken)
        {
            if (Globals.DevicePlatform == DevicePlatform.Android)
            {
                var userProfile = await Container.Current.Resolve<IUsersService>().GetUserProfileFromCacheAsync(cancellationToken);

                var experimentGroups = userProfile?.ExperimentGroups?.First(group => group.FeatureName.EqualsCI("MoneyTransfer"));
                var expiryTransferExperiment = experimentGroups?.Experiments?.First(experiment => experiment.Name.EqualsCI("FreeTransferExpiry"));

                if (expiryTransferExperiment != null)
                {
                    var logProperties = new Dictionary<string, string>()
                    {
                        ["ExperimentName"] = "FreeTransferExpiry",
                        ["ExperimentGroup"] = expiryTransferExperiment.GroupCode
                    };
                    MonitoringHelpers.LogEvent("v3_mt_Experiment", logProperties);
                }

                var goldExperiment = experimentGroups?.Experiments?.First(experiment => experiment.Name.EqualsCI("GoldIncentiveAcquisition"));
                if (goldExperiment != null)
                {
                    var logProperties = new Dictionary<string, string>()
                    {
                        ["ExperimentName"] = "GoldIncentiveAcquisition",
                        ["ExperimentGroup"] = goldExperiment.GroupCode
                    };
                    MonitoringHelpers.LogEvent("v3_mt_Experiment", logProperties);
                }
            }
        }

        /// <summary>
        /// Returns true only when a security SMS page has been pushed, which tells callers to stop
        /// their own routing. A null profile, no UI actions or a null subscription list all return
        /// false without navigating.
        /// </summary>
        public static async Task<bool> CheckAndNavigateToSecuritySMSAwarenessAsync(UserProfile userProfile, CancellationToken cancellationToken)
        {
            // retrieve the user profile, if null, abort
            var remoteConfigurationService = Container.Current.Resolve<IRemoteConfigurationService>();

            var subscriptionService = Container.Current.Resolve<ISubscriptionsService>();
            if (userProfile is null)
            {
                return false;
            }

            // if there are no UI Actions, abort
            if (userProfile.UIActions.Any())
            {
                // A missing action leaves its variable null, and each setup method checks for
                // that.
                var securityAwarenessUiAction = userProfile.UIActions.Find(action => action.Feature.EqualsCI("SecuritySMSAwareness"));
                var securitySMSMigrationUiAction = userProfile.UIActions.Find(action => action.Feature.EqualsCI("SecuritySMSMigration"));

                // check if the user is already subscribed to T and S subscriptions, abort
                var userSubscriptions = await subscriptionService?.GetUserSubscriptionsAsync(cancellationToken);
                if (userSubscriptions is null)
                {
                    return false;
                }

                // Subscriptions are identified by their codes, T and S.
                var voiceSubscription = userSubscriptions.First(sub => sub.Code.EqualsCI("T"));
                var smsSubscription = userSubscriptions.First(sub => sub.Code.EqualsCI("S"));
                // An active S subscription leads only to the migration check, and its result is
                // returned as final. The awareness screen is never tried for these users.
                if (smsSubscription?.IsActive == true)
                {
                    return await SetupSecurityMigrationAction(remoteConfigurationService,
                        securitySMSMigrationUiAction, cancellationToken);
                }
                // Because && binds tighter than ||, this is true when T is inactive, or when S is
                // inactive and an awareness action exists. Example: T inactive with no awareness
                // action still calls SetupSecurityAwarenessAction, which returns false on its null
                // check.
                if (voiceSubscription is not null && voiceSubscription.IsActive.Equals(false)
                    || smsSubscription is not null && smsSubscription.IsActive.Equals(false)
                    && securityAwarenessUiAction is not null)
                {
                    return await SetupSecurityAwarenessAction(remoteConfigurationService,
                        securityAwarenessUiAction, cancellationToken);
                }
            }

            return false;
        }

        /// <summary>
        /// The awareness page is shown only when the enable_security_sms_awareness flag is on, the
        /// action's Flow is SecuritySMSAwareness and the details call returns non-null. The details
        /// go into NavigationServiceParameters before the push. An exception shows its message in
        /// an error dialog and returns false, so the caller keeps routing.
        /// </summary>
        private static async Task<bool> SetupSecurityAwarenessAction(IRemoteConfigurationService remoteConfigurationService, UIAction securityAwarenessUiAction, CancellationToken cancellationToken)
        {
            // check if the remote config to enable the feature is enabled
            var enableSecureSMSKey = FirebaseRemoteConfiguration.GetKey("enable_security_sms_awareness");
            var enableSecureSMSAwareness = await remoteConfigurationService?.GetBooleanAsync(enableSecureSMSKey);

            if (enableSecureSMSAwareness && securityAwarenessUiAction is not null
                && securityAwarenessUiAction.Flow.EqualsCI("SecuritySMSAwareness"))
            {
                // retrieve the awareness page details, if null, abort
                try
                {
                    // Null details also return false, and no dialog is shown.
                    var securitySmsAwarenessDetails = await Container.Current.Resolve<IUiService>()?.GetSecuritySMSAwarenessDetailsAsync(cancellationToken);
                    if (securitySmsAwarenessDetails is not null)
                    {
                        NavigationServiceParameters.SecuritySmsAwarenessDetails = securitySmsAwarenessDetails;
                        await Container.Current.Resolve<INavigationService>()?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                        "SecuritySMSAwareness", NavigationLink.Root);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    await Container.Current.Resolve<IDialogService>()?.ShowErrorAsync(ex.Message, cancellationToken);
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors SetupSecurityAwarenessAction for the migration video. It uses its own remote
        /// config flag, Flow value, details call, parameter and page.
        /// </summary>
        private static async Task<bool> SetupSecurityMigrationAction(IRemoteConfigurationService remoteConfigurationService, UIAction securityMigrationUiAction, CancellationToken cancellationToken)
        {
            // check if the remote config to enable the feature is enabled
            var enableSecureSMSMigrationKey = FirebaseRemoteConfiguration.GetKey("enable_security_sms_migration");
            var enableSecureSMSMigration = await remoteConfigurationService?.GetBooleanAsync(enableSecureSMSMigrationKey);

            if (enableSecureSMSMigration && securityMigrationUiAction is not null
                && securityMigrationUiAction.Flow.EqualsCI("SecuritySMSMigration"))
            {
                // retrieve the migration video details, if null, abort
                try
                {
                    var securitySmsMigrationVideoDetails = await Container.Current.Resolve<IUiService>()?.GetSecuritySMSMigrationVideoDetailsAsync(cancellationToken);
                    if (securitySmsMigrationVideoDetails is not null)
                    {
                        NavigationServiceParameters.SecuritySmsMigrationVideoDetails = securitySmsMigrationVideoDetails;
                        await Container.Current.Resolve<INavigationService>()?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                        "SecuritySMSMigrationVideo", NavigationLink.Root);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    await Container.Current.Resolve<IDialogService>()?.ShowErrorAsync(ex.Message, cancellationToken);
                }
            }

            return false;
        }

        /// <summary>
        /// When remote config enables it, logs the network type, link level and speeds. Any
        /// exception is logged under the same event name with only an Error property and is not
        /// rethrown, so sign-in is never interrupted.
        /// </summary>
        public static async Task LogDeviceNetworkStatus()
        {
            try
            {
                var remoteConfigurationService = Container.Current.Resolve<IRemoteConfigurationService>();
                var platformService = Container.Current.Resolve<IPlatformService>();
                var fetchDeviceNetworkStatusKey = FirebaseRemoteConfiguration.GetKey("fetch_device_network_status");
                var enableDeviceNetworkStatus = await remoteConfigurationService?.GetBooleanAsync(fetchDeviceNetworkStatusKey);
                if (enableDeviceNetworkStatus)
                {
                    // A null service or a null status skips the event silently.
                    var networkStatus = platformService?.GetNetworkStrength();
                    if (networkStatus is not null)
                    {
                        var failureLog = new Dictionary<string, string>()
                        {
                            { "network_type", networkStatus.NetworkType },
                            { "link_level", networkStatus.LinkLevel.ToString() },
                            { "wifi_speed", networkStatus.WifiSpeed.ToString() },
                            { "upload_speed", networkStatus.UploadSpeed.ToString() },
                            { "download_speed", networkStatus.DownloadSpeed.ToString() },
                        };
                        MonitoringHelpers.LogEvent("v2_device_network_status", failureLog);
                    }
                }
            }
            catch (Exception ex)
            {
                var failureLog = new Dictionary<string, string>()
                    {
                        { "Error", ex.Message },
                    };
                MonitoringHelpers.LogEvent("v2_device_network_status", failureLog);
            }
        }

        /// <summary>
        /// Increments the stored LoginCount by one, starting from 0 when nothing is stored.
        /// ShowLoginVideoOrNavigateToDashboardAsync calls this just before the QuavoZo cadence
        /// check reads the value.
        /// </summary>
        public static async Task SetLoginCount()
        {
            var secureStorage = Container.Current.Resolve<ISecureStorage>();
            var loginCountStorage = await secureStorage.GetIntegerAsync("LoginCount", 0).ConfigureAwait(false);
            await secureStorage.SetAsync("LoginCount", ++loginCountStorage).ConfigureAwait(false);
        }

        /// <summary>
        /// Resets the cadence. The next SetLoginCount produces 1, which
        /// CheckAndLoadQuavoZoExperiment treats as due.
        /// </summary>
        public static async Task ClearLoginCount()
        {
            var secureStorage = Container.Current.Resolve<ISecureStorage>();
            await secureStorage.SetAsync("LoginCount", 0).ConfigureAwait(false);
        }

        /// <summary>
        /// Applies the same read-increment-write pattern to the rates video counter.
        /// CheckAndLoadRatesLoginVideoExperiment calls it for each eligible sign-in before
        /// comparing against the limit.
        /// </summary>
        public static async Task SetMobileRechargeLoginVideoCount()
        {
            var secureStorage = Container.Current.Resolve<ISecureStorage>();
            var loginCountStorage = await secureStorage.GetIntegerAsync("MobileRechargeLoginVideoCount", 0).ConfigureAwait(false);
            await secureStorage.SetAsync("MobileRechargeLoginVideoCount", ++loginCountStorage).ConfigureAwait(false);
        }
    }
}
