/*
 * Drives a sign-up screen that offers a security-alert subscription, which the user can confirm or
 * skip. On start it reads the Subscription parameter from the navigation service. The subscribe
 * command asks for confirmation in a dialog, then passes the stored OTP code and phone number to
 * the sign-up service and opens onboarding as the root page. Skipping, and going back when the
 * skip-email flag is set, also drop the parameter and go to onboarding. CanContinue is recomputed
 * whenever the subscription or the busy counter changes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.SignUp;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.SignUp
{
    public class SecurityAlertSubscriptionViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly ISignUpService _signUpService;
        /// <summary>
        /// Set in StartAsync. While it is null, CanContinue stays false and the subscribe flow
        /// returns early.
        /// </summary>
        private Subscription _subscription;

        public Subscription Subscription
        {
            get => _subscription;
            private set
            {
                Set(ref _subscription, value);
                // Runs after Set so CanContinue reflects the new value; a null parameter leaves it
                // false.
                SetCanContinue();
            }
        }

        public override string NavigationKey => "SecurityAlertSubscription";

        public IAsyncCommand SubscribeAsyncCommand { get; }
        public IAsyncCommand SkipAsyncCommand { get; }

        public SecurityAlertSubscriptionViewModel(
            ISignUpService signUpService,
            IDialogService dialogService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            _signUpService = signUpService;
            _dialogService = dialogService;

            SubscribeAsyncCommand = Command.Async(ExecuteSubscribeCommandAsync);
            SkipAsyncCommand = Command.Async(ExecuteSkipCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            EventTracker?.Log("security_alerts_screen_open");

            Subscription = NavigationService.GetParameter<Subscription>("Subscription");
        }

        /// <summary>
        /// Both busy-counter overrides refresh CanContinue on every change. The subscribe flow
        /// calls them inside try/finally so the count returns to where it started.
        /// </summary>
        protected override void IncrementBusyCounter()
        {
            base.IncrementBusyCounter();
            SetCanContinue();
        }

        protected override void DecrementBusyCounter()
        {
            base.DecrementBusyCounter();
            SetCanContinue();
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // When the email step was skipped, going back acts like skip and leads to onboarding
            // instead of the previous page.
            if (NavigationServiceParameters.SkipEmailInSignup)
            {
                return ExecuteSkipCommandAsync();
            }

            return base.ExecuteGoBackCommandAsync();
        }

        private Task ExecuteSkipCommandAsync()
        {
            // Removes the stored subscription before leaving for onboarding as the root page.
            NavigationService.DeleteParameter("Subscription");

            return NavigateToAsync("Onboarding", NavigationLink.Root);
        }

        private Task ExecuteSubscribeCommandAsync()
        {
            // The task manager supplies the cancellation token that is passed on to the dialog and
            // service calls.
            return TaskManager.ExecuteWithCancellationToken(ExecuteSubscribeCommandAsync);
        }

        private async Task ExecuteSubscribeCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("security_alert_subscribe_click");

            // The click event is logged before this guard, so ignored taps are still counted. This
            // guard stops re-entry while busy and stops the flow when no subscription is loaded.
            if (IsBusy || Subscription == null)
            {
                return;
            }

            try
            {
                // The increment sits inside try so the finally block always pairs it with a
                // decrement. The early return above skips both.
                IncrementBusyCounter();

                // Fills the localized template with a fixed currency code as the first argument
                // and the fee as the second.
                var planAmount = string.Format(LocalizationHelpers.GetString("Signup_Subscribe_ConfirmationMessage"),
                    "AED", Subscription.Fee);

                var dialogResult = await _dialogService.ShowAsync(LocalizationHelpers.GetString("Signup_SecurityAlerts"), planAmount,
                    LocalizationHelpers.GetString("CTA_NotNow"), LocalizationHelpers.GetString("CTA_Subscribe"),
                    false, cancellationToken);

                // Only Ok proceeds. Any other response ends with no service call and no
                // navigation, and finally still lowers the busy count.
                if (dialogResult == DialogResponse.Ok)
                {
                    EventTracker?.Log("security_alert_popup_confirm");

                    var otpCode = NavigationService.GetParameter("OtpCode");
                    var phoneNumber = NavigationService.GetParameter("PhoneNumber");
                    await _signUpService.SubscribeAsync(Subscription.Id, otpCode, phoneNumber, cancellationToken);

                    // The parameter is removed only after the service call returns, so a call that
                    // throws leaves it in place for another attempt.
                    NavigationService.DeleteParameter("Subscription");
                    await NavigateToAsync("Onboarding", NavigationLink.Root);
                }
            }
            catch (Exception exception)
            {
                // A failure in the dialog, service or navigation lands here, is logged, and is
                // shown as a localized error with a single acknowledgement button.
                await EventTracker.ErrorAsync(exception);

                var message = LocalizationHelpers.GetError("Signup_SubscribeSecurityAlerts", true);
                var okayMessage = LocalizationHelpers.GetString("CTA_OkGotIt");

                await _dialogService.ShowAsync(message, okayMessage, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private void SetCanContinue()
        {
            // For example, a loaded subscription with the busy count back at zero gives true,
            // while a running subscribe call gives false.
            CanContinue = !IsBusy && Subscription != null;
        }
    }
}
