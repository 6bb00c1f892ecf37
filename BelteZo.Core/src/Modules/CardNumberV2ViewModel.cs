/*
 * Collects a 16-digit card number as one step of several wizard flows and moves the user on to the
 * "CardSecurityCode" step. On start, the number update command runs with an empty string without
 * being awaited. In the sign-up flow, the step also sets its progress value. Moving to the next
 * step depends on the flow string in NavigationServiceParameters. For "ActivateNewCard", the
 * number is first checked by the renewal service and passed on only if the reply is valid. Every
 * other flow stores the number, logs an event for that flow and navigates directly. The entered
 * number is handed to later steps as a navigation parameter keyed by NavigationKey.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.CardRenewal;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Core.Modules
{
    public class CardNumberV2ViewModel : NumberWizardStepViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;
        private readonly IExpiringCardRenewalService _expiringCardRenewalService;

        /// <summary>
        /// Besides naming the step, this key is the parameter name under which the entered number
        /// is stored for later steps.
        /// </summary>
        public override string NavigationKey => "CardNumberV2";
        /// <summary>
        /// Expected length of the entered number: 16 digits for a card number.
        /// </summary>
        protected override uint NumberLength => 16;

        public CardNumberV2ViewModel(
            IUsersService usersService,
            IDialogService dialogService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IExpiringCardRenewalService expiringCardRenewalService
        ) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _dialogService = dialogService;

            _usersService = usersService;
            _dialogService = dialogService;
            _expiringCardRenewalService = expiringCardRenewalService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // The command is not awaited, so StartAsync finishes without waiting for it;
            // ErrorHandler is passed in to receive failures, and the null-conditional skips the
            // call when no command is set.
            UpdateNumberAsyncCommand?.ExecuteAsync(string.Empty).FireAndForgetSafeAsync(ErrorHandler);

            // Flow names are compared case-sensitively here, while the back command below uses
            // EqualsCI.
            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                // Only sign-up sets this fixed progress value; other flows keep whatever progress
                // was set before.
                StepsProgress = 24;
            }
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            if (StringsHelpers.EqualsCI(NavigationServiceParameters.WizardFlow, "PinReveal") ||
               StringsHelpers.EqualsCI(NavigationServiceParameters.WizardFlow, "PinRevealUpdateEmiratesId"))
            {
                // Both pin-reveal flows log the same back event before the base navigation runs.
                EventTracker?.Log("atmpin_cardnumber_back");
            }

            return base.ExecuteGoBackCommandAsync();
        }

        protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            try
            {
                // The counter is raised before any await and lowered in finally, so the busy state
                // clears even when validation or navigation throws.
                IncrementBusyCounter();
                if( NavigationServiceParameters.WizardFlow == "ActivateNewCard")
                {
                    await ValidateCardNumberAsync(cancellationToken);
                }
                else
                {
                    // Navigation follows whatever CanContinue is; LogEvents only skips the event
                    // when it is false.
                    LogEvents();
                    await NavigateToAsync("CardSecurityCode", NavigationLink.Simple);
                }
            }
            catch (Exception e)
            {
                // Exceptions from the navigation branch land here, including those from
                // NavigateToAsync.
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        protected override string GetTitle()
        {
            // Flows without a case, such as "SignUp" and the pin-reveal flows, get a null title.
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "ChangeMobileNumber":
                    return LocalizationHelpers.GetString(nameof(Strings.UpdateMobileNumber));

                case "ChangePassword":
                    return LocalizationHelpers.GetString(nameof(Strings.ChangePassword));

                case "AppUnblock":
                case "ForgotPassword":
                    return LocalizationHelpers.GetString(nameof(Strings.ForgotPassword));
                case "ActivateNewCard":
                    return LocalizationHelpers.GetString(nameof(Strings.CreateAccount_AddCardNumber));

                default:
                    return null;
            }
        }

        protected override string GetStepWizardTitle()
        {
            // Only "ActivateNewCard" has its own step title; every other flow, including a null
            // flow, gets the add-card-number text.
            if(NavigationServiceParameters.WizardFlow == "ActivateNewCard")
                return LocalizationHelpers.GetString(nameof(Strings.ActivateNewCard_EnterCardNumber_Title));

            return LocalizationHelpers.GetString(nameof(Strings.CreateAccount_AddCardNumber));
        }

        private void LogEvents()
        {
            // The number is stored before the CanContinue check, so later steps receive it even
            // when no event is logged.
            NavigationService.AddParameter(NavigationKey, Number);
            // CanContinue is refreshed here so that the check below reflects the current Number.
            SetCanContinue();

            if (!CanContinue)
            {
                return;
            }

            // Flows without a case, such as "ActivateNewCard", log nothing.
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "SignUp":
                    EventTracker?.Log("v2_signup_card_number_submit");

                    break;

                case "AppUnblock":
                    EventTracker?.Log("autounblock_cardnumber_submit");

                    break;

                case "ForgotPassword":
                    EventTracker?.Log("forgot_cardnumber_submit");

                    break;

                case "ChangeMobileNumber":
                    EventTracker?.Log("change_mobile_number_cardnumber_submit");

                    break;

                case "ChangePassword":
                    EventTracker?.Log("change_password_cardnumber_submit");

                    break;

                case "PinReveal":
                case "PinRevealUpdateEmiratesId":
                    EventTracker?.Log("atmpin_cardnumber");
                    break;
            }
        }

        private async Task ValidateCardNumberAsync(CancellationToken cancellationToken)
        {
            try
            {
                EventTracker?.Log("ActivateNewCard_submit");
                // A null response is handled the same way as a response that is not valid.
                var response = await _expiringCardRenewalService.ValidateCardNumberAsync(Number, cancellationToken);
                if (response != null && response.IsValid)
                {
                    NavigationService.AddParameter(NavigationKey, Number);
                    await NavigateToAsync("CardSecurityCode", NavigationLink.Simple);
                }
                else
                {
                    // The user stays on this step, and the dialog explains that the card number
                    // was rejected.
                    await _dialogService.ShowAsync(Errors.CardActivation_OldCardNumberError, Strings.CTA_OkGotIt, cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // Because the exception is caught here, the catch in NavigateNextAsync never sees
                // validation failures; the busy counter is still lowered by its finally.
                await EventTracker?.ErrorAsync(ex);
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }
    }
}
