/*
 * Loads the user's subscriptions for the manage-subscriptions screen and routes a tapped
 * subscription to the matching page. On start, and on reload when not busy, GetSubscriptionsAsync
 * fetches the list, reads a remote-config flag, then awaits GetQuavoZoSubscriptionStatusAsync,
 * which checks the cached user profile for the QuavoZo experiment and, if the user is enrolled,
 * fetches QuavoZo details into _valuePropsQuavoZoData and a static navigation parameter. That data
 * and the flag decide whether a built QuavoZo entry is shown first, shown alone, or left out. The
 * select command later reads the static parameter to pick the QuavoZo page, or uses a
 * remote-config deeplink for code "T" subscriptions.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Localization;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Core.Services.Users;
using BelteZo.Models.QuavoZo;
using FirebaseRemoteConfiguration = BelteZo.Base.Services.Helpers.FirebaseRemoteConfiguration;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;
using EnumerableHelpers = BelteZo.Base.Services.Helpers.EnumerableHelpers;
using Globals = BelteZo.Base.Services.Helpers.Globals;

namespace BelteZo.Core.Modules.Subscriptions
{
    public class SubscriptionsViewModel : ViewModelBase
    {
        #region Services

        private readonly ISubscriptionsService _subscriptionsService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly IQuavoZoService _quavoZoService;
        private readonly IUsersService _userService;

        #endregion

        #region Fields
        private IReadOnlyList<Subscription>? _subscriptions;
        private bool _hasError;
        /// <summary>
        /// Assigned only when the user is in the QuavoZo experiment, so when they are not, a reload
        /// keeps whatever an earlier load stored; GetSubscriptionsAsync reads it to shape the list.
        /// </summary>
        private ValuePropsQuavoZo _valuePropsQuavoZoData;
        #endregion

        #region Properties

        public IReadOnlyList<Subscription>? Subscriptions
        {
            get => _subscriptions;
            private set => Set(ref _subscriptions, value);
        }

        /// <summary>
        /// True both when loading threw and when the loaded list is empty.
        /// </summary>
        public bool HasError
        {
            get => _hasError;
            private set => Set(ref _hasError, value);
        }

        /// <summary>
        /// The setter raises no change notification; in the failure path it is assigned just before
        /// HasError.
        /// </summary>
        public string? ErrorMessage { get; private set; }

        public override string NavigationKey => "ManageSubscriptions";

        /// <summary>
        /// A public field rather than a property, so its change is announced by the explicit
        /// RaisePropertyChanged call in GetQuavoZoSubscriptionStatusAsync.
        /// </summary>
        public bool IsQuavoZoEnabledForUser;

        #endregion

        #region Commands

        public IAsyncCommand<Subscription> SelectSubscriptionAsyncCommand { get; }

        #endregion

        #region Constructors

        public SubscriptionsViewModel(ITaskManagerFactory taskManagerFactory,
                                      INavigationService navigationService,
                                      ISubscriptionsService subscriptionsService,
                                      IRemoteConfigurationService remoteConfigurationService,
                                      IQuavoZoService quavoZoService,
                                      IUsersService userService)
            : base(taskManagerFactory, navigationService)
        {
            _subscriptionsService = subscriptionsService;
            _remoteConfigurationService = remoteConfigurationService;
            _quavoZoService = quavoZoService;
            _userService = userService;

            SelectSubscriptionAsyncCommand = Command<Subscription>.Async(ExecuteSelectSubscriptionCommandAsync);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The title notification comes after base start so bindings pick up the localized text
        /// from GetTitle before the list loads.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            RaisePropertyChanged(nameof(Title));

            await GetSubscriptionsAsync(cancellationToken);
        }
        
        private async Task GetQuavoZoSubscriptionStatusAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                var valueProp = await _userService.GetUserProfileFromCacheAsync(cancellationToken);
                // Finds the experiment group whose FeatureName equals "QuavoZo" ignoring case,
                // then the experiment named "QuavoZo" inside it; a null profile or null list makes
                // the result null, which counts as not enrolled.
                var experimentFeatureName =
                    (valueProp?.ExperimentGroups?.First(group =>
                        StringsHelpers.EqualsCI(group.FeatureName, "QuavoZo")))?.Experiments
                    ?.First(experiment => StringsHelpers.EqualsCI(experiment.Name,
                        "QuavoZo"));
                {
                    IsQuavoZoEnabledForUser = (experimentFeatureName != null);
                    RaisePropertyChanged(nameof(IsQuavoZoEnabledForUser));

                    if (IsQuavoZoEnabledForUser)  // if user is not enrolled in the experiment, we don't need to get the details
                    {
                        // Fetch the data and set the property
                        Globals.QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled =
                            false; // when user comes to this screen, we want to bypass the cache
                        // The cache flag was switched off just before this call so the details are
                        // fetched fresh each time the screen loads.
                        _valuePropsQuavoZoData = await _quavoZoService.GetQuavoZoDetails(cancellationToken);
                        // The cache is switched back on only for a non-null response, so after a
                        // null response the next call also skips the cache.
                        if (_valuePropsQuavoZoData != null)
                        {
                            BelteZo.Models.NavigationServiceParameters.QuavoZo.ValuePropsResponse = _valuePropsQuavoZoData; // this is for the subscription details to know if u come from the RENMETIX Pay Plus or not 
                            Globals.QuavoZoGlobals
                                .IsGetQuavoZoDetailsCacheEnabled = true; // we just dont need the cache from the very first time , and then the cache will be true 
                        }

                        RaisePropertyChanged(nameof(_valuePropsQuavoZoData));
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is handled here and not rethrown, so GetSubscriptionsAsync carries on
                // with whatever _valuePropsQuavoZoData already holds.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("Profile_ManageSubscriptions");
        }
        
        /// <summary>
        /// Reload is ignored while any busy work is running, so two loads never overlap on the
        /// shared fields and busy counter.
        /// </summary>
        protected override Task ExecuteReloadAsync(CancellationToken cancellationToken)
        {
            if (IsBusy)
            {
                return Task.CompletedTask;
            }
            
            return GetSubscriptionsAsync(cancellationToken);
        }

        #endregion

        #region Execute Methods

        private async Task ExecuteSelectSubscriptionCommandAsync(Subscription? subscription)
        {
            // Default route; replaced below by the remote-config value, which the code "T" branch
            // falls back from when it is blank.
            var subscriptionDetailsDeeplink = "SubscriptionDetails";
            try
            {
                if (subscription is null)
                {
                    return;
                }

                IncrementBusyCounter();

                // The details pages read the chosen subscription from this navigation parameter.
                NavigationService.AddParameter("Subscription", subscription);
                var subscriptionDetailsDeeplinkKey = BelteZo.Base.Services.Helpers.FirebaseRemoteConfiguration.GetKey("sec_alerts_nav_key");
                subscriptionDetailsDeeplink = await _remoteConfigurationService?.GetStringAsync(subscriptionDetailsDeeplinkKey);

                // Matches the entry GetSubscriptionsAsync builds with only Id set. The route
                // depends on the static response stored during loading; when that is null, no
                // navigation happens at all.
                if (StringsHelpers.EqualsCI(subscription.Id, Globals.QuavoZoGlobals.QuavoZoSubscriptionName))
                {
                    var cachedValuePropsQuavoZo = BelteZo.Models.NavigationServiceParameters.QuavoZo.ValuePropsResponse;
                    
                    if (cachedValuePropsQuavoZo != null)
                    {
                        // An active QuavoZo subscription opens the unsubscribe page, otherwise the
                        // video helper page.
                        if (cachedValuePropsQuavoZo.Data.IsActive) //user has this subsc: then show unsubscribe page 
                        {
                            await NavigateToAsync("UnsubscribeQuavoZo", NavigationLink.Simple);
                            return; 
                        }

                        await NavigateToAsync("QuavoZoVideoHelper", NavigationLink.Simple);
                    }
                    return;
                }

                // Subscriptions with code "T" use the remote-config route, falling back to
                // "SubscriptionDetails" when the value is null or whitespace.
                if (StringsHelpers.EqualsCI(subscription.Code, "T"))
                {

                    if (string.IsNullOrWhiteSpace(subscriptionDetailsDeeplink))
                    {
                        subscriptionDetailsDeeplink = "SubscriptionDetails";
                    }

                    await NavigateToAsync(subscriptionDetailsDeeplink, NavigationLink.Simple);
                    return;
                }

                // Every other subscription opens the standard details page.
                await NavigateToAsync("SubscriptionDetails", NavigationLink.Simple);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task GetSubscriptionsAsync(CancellationToken cancellationToken)
        {
            // Cleared before each load so a message from an earlier failure does not linger after
            // a success.
            ErrorMessage = string.Empty;

            try
            {
                IncrementBusyCounter();

                var result = await _subscriptionsService.GetUserSubscriptionsAsync(cancellationToken);
                
                var isQuavoZoUnsubscribeEnabledKey = BelteZo.Base.Services.Helpers.FirebaseRemoteConfiguration.GetKey("drararix_plus_new_unsubscription_card_enabled");
                // Defaults to false, so without a configured value the QuavoZo entry is never
                // added.
                var isQuavoZoUnsubscribeEnabledRemoteConfig = await _remoteConfigurationService?.GetBooleanAsync(isQuavoZoUnsubscribeEnabledKey, false);

                // Awaited after the list fetch and before the branch below, so
                // _valuePropsQuavoZoData reflects this load when the user is enrolled.
                await GetQuavoZoSubscriptionStatusAsync(cancellationToken);

                // Example: the service returns [A, B] and the flag is true. With no QuavoZo data
                // the list stays [A, B]; with inactive data it becomes [QuavoZo, A, B]; with
                // active data it becomes just [QuavoZo], hiding A and B.
                if (_valuePropsQuavoZoData is null || !isQuavoZoUnsubscribeEnabledRemoteConfig)
                {
                    Subscriptions = result;
                }
                else
                {
                    // Only Id is set; the select command recognizes this entry by comparing Id
                    // with QuavoZoSubscriptionName.
                    var subscriptionForUI = new Subscription() { Id = Globals.QuavoZoGlobals.QuavoZoSubscriptionName };

                    if (_valuePropsQuavoZoData != null && _valuePropsQuavoZoData.Data.IsActive)
                    {
                        Subscriptions = new List<Subscription>() { subscriptionForUI };
                    }
                    else
                    {
                        var subscriptionsList = new List<Subscription>() { subscriptionForUI};
                        subscriptionsList.AddRange(result);
                        Subscriptions = subscriptionsList;
                    }
                }

                // When the QuavoZo entry was added the list has at least one item, so HasError can
                // only come from an empty service result here.
                HasError = !EnumerableHelpers.Any(Subscriptions!);
            }
            catch (Exception ex)
            {
                // On failure the list is cleared and a localized message built from the exception
                // text is shown, then the shared error handler runs.
                Subscriptions = null;
                ErrorMessage = LocalizationHelpers.GetError(ex.Message);
                HasError = true;

                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Paired with the increment at the start of the try, so the busy state is released
                // whether the load succeeds or fails.
                DecrementBusyCounter();
            }
        }

        #endregion
    }
}
