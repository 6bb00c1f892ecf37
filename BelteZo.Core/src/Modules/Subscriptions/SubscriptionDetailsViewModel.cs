/*
 * Backs a screen that shows one subscription taken from a navigation parameter and lets the user
 * subscribe to it or unsubscribe from it. StartAsync reads the subscription, logs a screen-open
 * event picked by its code and loads the user's phone number. SubscribeAsyncCommand runs through
 * TaskManager, asks for confirmation in a dialog and, only on Ok, calls the subscriptions service.
 * After a successful change it flips IsActive, writes the subscription back under the same
 * navigation key and pushes the new state to the tracker's user profile.
 */
using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Consts;
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;

namespace BelteZo.Core.Modules.Subscriptions
{
    public class SubscriptionDetailsViewModel : ViewModelBase
    {
        /// <summary>
        /// The same key is read in StartAsync and written again after a change, so later readers of
        /// the parameter get the updated IsActive value.
        /// </summary>
        private const string SubscriptionParameterKey = "Subscription";
        /// <summary>
        /// These three codes decide every event name below; a subscription with any other code
        /// still works but logs no events.
        /// </summary>
        private const string SecurityCode = "T";
        private const string BalanceEnquiryCode = "BE";
        private const string SalaryCode = "S";

        private readonly IDialogService _dialogService;
        private readonly IUsersService _usersService;
        private readonly ISubscriptionsService _subscriptionsService;
        private Subscription _subscription;
        private string _userPhoneNumber;
        /// <summary>
        /// Shows progress for unsubscribing, while subscribing uses the shared busy counter
        /// instead.
        /// </summary>
        private bool _isUnsubscribing;

        public Subscription Subscription
        {
            get => _subscription;
            private set => Set(ref _subscription, value);
        }

        public string UserPhoneNumber
        {
            get => _userPhoneNumber;
            private set => Set(ref _userPhoneNumber, value);
        }
        public bool IsUnsubscribing
        {
            get => _isUnsubscribing;
            private set => Set(ref _isUnsubscribing, value);
        }

        /// <summary>
        /// Cuts the class name at "ViewModel": IndexOf returns 19, so the key is
        /// "SubscriptionDetails".
        /// </summary>
        public override string NavigationKey => nameof(SubscriptionDetailsViewModel).Substring(0, nameof(SubscriptionDetailsViewModel).IndexOf("ViewModel"));

        /// <summary>
        /// The bool argument is the requested state: true subscribes and false unsubscribes.
        /// </summary>
        public IAsyncCommand<bool> SubscribeAsyncCommand { get; }

        public SubscriptionDetailsViewModel(
            IUsersService usersService,
            ISubscriptionsService subscriptionsService,
            IDialogService dialogService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _usersService = usersService;
            _subscriptionsService = subscriptionsService;

            SubscribeAsyncCommand = Command<bool>.Async(ExecuteSubscribeCommandAsync);
        }

        /// <summary>
        /// Clears the backing fields directly, so no property-changed events are raised during
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _userPhoneNumber = null;
            _subscription = null;
            base.Cleanup();
        }

        /// <summary>
        /// The busy counter goes up before any work, and the finally block brings it down even if
        /// reading the parameter or the phone number fails.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            try
            {
                IncrementBusyCounter();

                // Assigned to the field, bypassing Set, so the single notification in the finally
                // block tells the view about it.
                _subscription = NavigationService.GetParameter<Subscription>(SubscriptionParameterKey);

                var logType = string.Empty;
                if (_subscription != null)
                {
                    if (StringsHelpers.EqualsCI(_subscription.Code, SecurityCode))
                        logType = "security_summary_screen_opens";
                    else if (StringsHelpers.EqualsCI(_subscription.Code, BalanceEnquiryCode))
                        logType = "bal_summary_screen_opens";
                    else if (StringsHelpers.EqualsCI(_subscription.Code, SalaryCode))
                        logType = "salary_summary_screen_opens";
                    if (!string.IsNullOrWhiteSpace(logType))
                        EventTracker?.Log(logType);
                }
                // Runs after the subscription is read, because the phone lookup depends on its
                // code.
                await GetPhoneNumberAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // Raised whether or not loading succeeded, so the view always reflects the final
                // subscription, even if it is null.
                RaisePropertyChanged(nameof(Subscription));
                DecrementBusyCounter();
            }
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("Profile_ManageSubscriptions");
        }

        /// <summary>
        /// TaskManager supplies the cancellation token, which is passed on to the overload below
        /// that takes it.
        /// </summary>
        private Task ExecuteSubscribeCommandAsync(bool subscribe)
        {
            return TaskManager.ExecuteWithCancellationToken(ct => ExecuteSubscribeCommandAsync(subscribe, ct));
        }

        /// <summary>
        /// Changes the local state only after the service call returns; if that call throws,
        /// IsActive stays as it was and the caller's catch handles the error.
        /// </summary>
        private async Task UpdateUserSubscriptionAsync(bool subscribe, CancellationToken cancellationToken)
        {
            if (Subscription == null)
                return;

            if (subscribe)
                await _subscriptionsService.SubscribeAsync(Subscription, cancellationToken);
            else
                await _subscriptionsService.UnsubscribeAsync(Subscription, cancellationToken);

            _subscription.IsActive = subscribe;
            RaisePropertyChanged(nameof(Subscription));
            // Puts the same, now modified, object back under the parameter key.
            NavigationService.AddParameter(SubscriptionParameterKey, _subscription);

            // Runs after IsActive is set, so the profile gets the new value.
            await UpdateEvvaDorProfileAsync();

        }

        private async Task GetPhoneNumberAsync(CancellationToken cancellationToken)
        {
            UserPhoneNumber = null;
            // A balance enquiry subscription never loads a phone number, so UserPhoneNumber stays
            // null for it.
            if (Subscription != null && !StringsHelpers.EqualsCI(Subscription.Code, BalanceEnquiryCode))
                UserPhoneNumber = await _usersService.GetUserPhoneNumberAsync(cancellationToken);
        }

        /// <summary>
        /// Logged when the subscribe button is pressed, before any confirmation; unsubscribe
        /// presses are not logged here.
        /// </summary>
        private void LogSubscribe()
        {
            if (Subscription == null)
                return;
            var logType = string.Empty;
            if (StringsHelpers.EqualsCI(Subscription.Code, SecurityCode))
                logType = "v2_manage_subs_security";
            else if (StringsHelpers.EqualsCI(Subscription.Code, BalanceEnquiryCode))
                logType = "v2_manage_subs_bal";
            else if (StringsHelpers.EqualsCI(Subscription.Code, SalaryCode))
                logType = "v2_manage_subs_salary";
            if (!string.IsNullOrWhiteSpace(logType))
                EventTracker?.Log(logType);
        }

        /// <summary>
        /// Logged only after the user confirms with Ok, using a separate event name for each
        /// direction and code.
        /// </summary>
        private void LogConfirm(bool subscribe)
        {
            if (Subscription == null)
                return;
            var logType = string.Empty;
            if (subscribe)
            {
                if (StringsHelpers.EqualsCI(Subscription.Code, SecurityCode))
                    logType = "v2_subscribe_security";
                else if (StringsHelpers.EqualsCI(Subscription.Code, BalanceEnquiryCode))
                    logType = "v2_subscribe_bal";
                else if (StringsHelpers.EqualsCI(Subscription.Code, SalaryCode))
                    logType = "v2_subscribe_salary";
            }
            else
            {
                if (StringsHelpers.EqualsCI(Subscription.Code, SecurityCode))
                    logType = "v2_unsubcribe_security";
                else if (StringsHelpers.EqualsCI(Subscription.Code, BalanceEnquiryCode))
                    logType = "v2_unsubcribe_bal";
                else if (StringsHelpers.EqualsCI(Subscription.Code, SalaryCode))
                    logType = "v2_unsubcribe_salary";
            }
            if (!string.IsNullOrWhiteSpace(logType))
                EventTracker?.Log(logType);
        }

        private async Task UpdateEvvaDorProfileAsync()
        {
            if (string.IsNullOrWhiteSpace(Subscription?.Code))
                return;
            var logType = string.Empty;
            if (StringsHelpers.EqualsCI(Subscription.Code, SecurityCode))
                logType = "SecurityAlertsSubscription";
            else if (StringsHelpers.EqualsCI(Subscription.Code, SalaryCode))
                logType = "SalaryAlertsSubscription";
            else if (StringsHelpers.EqualsCI(Subscription.Code, BalanceEnquiryCode))
                logType = "BalanceEnquirySubscription";

            // The value is IsActive.ToString(), so the profile receives "True" or "False".
            if (!string.IsNullOrWhiteSpace(logType))
                await EventTracker?.UpdateUserProfileAsync(logType, Subscription.IsActive.ToString());
        }

        /// <summary>
        /// Each early return or exception still reaches the finally block, which undoes exactly the
        /// progress flag that was set for that direction.
        /// </summary>
        private async Task ExecuteSubscribeCommandAsync(bool subscribe, CancellationToken cancellationToken)
        {
            try
            {
                // Subscribing shows the screen-wide busy state, while unsubscribing only sets
                // IsUnsubscribing.
                if (subscribe)
                {
                    LogSubscribe();
                    IncrementBusyCounter();
                }
                else
                {
                    IsUnsubscribing = true;
                }
                if (Subscription == null)
                    return;

                // If the subscription is already in the requested state, no dialog is shown and
                // the service is not called.
                if (Subscription.IsActive == subscribe)
                    return;
                // An upgradable subscription gets the upgrade label on the confirm button instead
                // of the plain subscribe label.
                var canUpgrade = Subscription.CanUpgradeFromChild;
                var actionMessage = subscribe
                    ? canUpgrade ? LocalizationHelpers.GetString("CTA_OkUpgrade") : LocalizationHelpers.GetString("CTA_Subscribe")
                    : LocalizationHelpers.GetString("CTA_Unsubscribe");
                // The subscribe text is given the currency "AED", the fee and the fee iteration,
                // with an empty string when the iteration is null; the unsubscribe text gets the
                // title in lower case.
                var message = subscribe
                    ? string.Format(LocalizationHelpers.GetString("Subscriptions_Subscribe_ConfirmationMessage"), "AED", Subscription.Fee, Subscription.FeeIteration ?? string.Empty)
                    : string.Format(LocalizationHelpers.GetString("Subscriptions_Unsubscribe_ConfirmationMessage"), Subscription.Title.ToLowerInvariant());
                var response = await _dialogService.ShowAsync(
                    message,
                    LocalizationHelpers.GetString("CTA_NotNow"),
                    actionMessage,
                    false,
                    cancellationToken);

                // Any response other than Ok leaves the subscription unchanged.
                if (response == DialogResponse.Ok)
                {
                    LogConfirm(subscribe);
                    if (!subscribe) IsUnsubscribing = true;
                    await UpdateUserSubscriptionAsync(subscribe, cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog, the service or the profile update go to ErrorHandler
                // instead of reaching the command.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Chosen by the same flag as the try block, so every IncrementBusyCounter there
                // has a matching decrement.
                if (subscribe)
                {
                    DecrementBusyCounter();
                }
                else
                {
                    IsUnsubscribing = false;
                }
            }
        }
    }
}
