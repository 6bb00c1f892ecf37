/*
 * Presents a security SMS migration offer and lets the user either decline it or confirm a paid
 * subscription. On start, the offer details are read from the shared navigation parameters. The
 * continue command is the decline path: it flags a cancel and moves to the payment status screen.
 * The activate command shows a confirmation dialog. On Ok, it looks up the user's subscription
 * with code "T", subscribes through it, and passes the payment response forward through the same
 * navigation parameters. A busy counter keeps a second subscribe from starting while one is
 * running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Consts;
using BelteZo.Models.ILOE;

namespace BelteZo.Core.Modules.Subscriptions
{
    public class SecuritySMSMigrationConfirmationViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly ISubscriptionsService _subscriptionsService;

        public SecuritySmsMigrationVideoDetails MigrationDetails { get; protected set; }
        public IAsyncCommand ActivateAsyncCommand { get; private set; }
        public override string NavigationKey => "SecuritySMSMigrationConfirmation";

        protected override string GetTitle() => LocalizationHelpers.GetString("SecuritySMS_Title");

        public SecuritySMSMigrationConfirmationViewModel(
            IDialogService dialogService,
            ISubscriptionsService subscriptionsService,
            ITaskManagerFactory taskManagerFactory, 
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            _subscriptionsService = subscriptionsService;
            _dialogService = dialogService;
            ActivateAsyncCommand = Command.Async(ExecuteActivateCommandAsync);
        }
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // The previous screen must have stored these details in the navigation parameters. If
            // they are null, activation returns immediately without showing a dialog.
            MigrationDetails = NavigationServiceParameters.SecuritySmsMigrationVideoDetails;
            // Enables the base continue command, which on this screen is the decline path rather
            // than the subscribe path.
            CanContinue = true;
        }
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("salary_alert_migration_cancel");
            // Both parameters are set before navigating, so they are already in place when the
            // payment status screen is reached.
            NavigationServiceParameters.WizardFlow = "SecuritySMSMigration";
            NavigationServiceParameters.SecuritySmsMigrationCancel = true;
            await NavigateToAsync("ILOEPaymentStatus", NavigationLink.Simple);
        }

        private async Task ExecuteActivateCommandAsync()
        {
            if (MigrationDetails == null) return;
            bool isSubscribeClicked = false;
            var okButtonText = LocalizationHelpers.GetString("CTA_No_Cancel");
            // The label is two localized strings joined by the literal " ,  ".
            var cancelButtonText = LocalizationHelpers.GetString("CTA_Ok") + " ,  "  + LocalizationHelpers.GetString("CTA_Confirm");
            var title = MigrationDetails?.Content?.Title;
            // The body is built by string concatenation, so a null Amount leaves blanks rather
            // than throwing. For example, currency C and amount 5 give "C 5 " followed by the
            // localized message.
            string body = MigrationDetails?.Amount?.Currency + " " + MigrationDetails?.Amount?.Amount + " " +LocalizationHelpers.GetString("SecuritySmsAwareness_Activate_Message");
            EventTracker?.Log("salary_alert_migration_subscribe");
            // Uses CancellationToken.None, so the dialog is not tied to this screen's cancellation
            // token.
            DialogResponse dialogResponse = await _dialogService.ShowAsync(title, body, okButtonText, cancelButtonText, false, CancellationToken.None);
            // The dialog's cancel button is labelled "No, Cancel" and the ok one "Ok,
            // Confirm", so an Ok response is the user confirming the subscription.
            if (dialogResponse == DialogResponse.Ok)
            {
                isSubscribeClicked = true;
                var dictionaryParams = new Dictionary<string, string>{
                    {"Video screen / Are you sure?", isSubscribeClicked.ToString()}
                };
                // Both branches log this same event. Only the flag value differs: bool.ToString
                // gives "True" here and "False" in the other branch.
                EventTracker?.Log("salary_alert_migration_subscribe_confirm", dictionaryParams);
                await ExecuteSubscribeCommandAsync();
            }
            else
            {
                var dictionaryParams = new Dictionary<string, string>{
                    {"Video screen / Are you sure?", isSubscribeClicked.ToString()}
                };
                EventTracker?.Log("salary_alert_migration_subscribe_confirm", dictionaryParams);
            }
        }

        private Task ExecuteSubscribeCommandAsync()
        {
            // Runs the subscribe through the task manager, which supplies the cancellation token
            // for the overload below.
            return TaskManager.ExecuteWithCancellationToken(ct => ExecuteSubscribeCommandAsync(ct));
        }
        private async Task ExecuteSubscribeCommandAsync(CancellationToken cancellationToken)
        {
            // This check sits before the try block, so a rejected second call returns without
            // touching the busy counter.
            if (IsBusy) return;
            try
            {
                // The increment is inside the try and the decrement is in the finally. The counter
                // therefore stays balanced on success, on the early return when no "T"
                // subscription exists, and on exceptions.
                IncrementBusyCounter();
                var userSubscriptions = await _subscriptionsService.GetUserSubscriptionsAsync(cancellationToken);
                // An empty subscription list ends the call quietly, with no dialog and no
                // navigation.
                if (userSubscriptions.Any())
                {
                    var smsAwareness = userSubscriptions.AsQueryable().Where(s => s.Code.Equals("T")).FirstOrDefault();
                    if (smsAwareness == null) return;
                    var paymentResponse = await _subscriptionsService.SubscribeToSMSThroughAwarenessAsync(smsAwareness, cancellationToken);
                    // Only a non-null payment response leads to navigation. A null response shows
                    // the generic error and leaves the user on this screen.
                    if (paymentResponse != null)
                    {
                        NavigationServiceParameters.WizardFlow = "SecuritySMSMigration";
                        NavigationServiceParameters.ILOE.PaymentResponse = paymentResponse;
                        EventTracker.Log("salary_alert_migration_subscribe_success");
                        await NavigateToAsync("ILOEPaymentStatus", NavigationLink.Simple);
                    }
                    else
                    {
                        await _dialogService.ShowErrorAsync(LocalizationHelpers.GetError("Generic"), cancellationToken);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure from fetching or subscribing goes to the shared error handler
                // instead of propagating out of the command.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
    }
}
