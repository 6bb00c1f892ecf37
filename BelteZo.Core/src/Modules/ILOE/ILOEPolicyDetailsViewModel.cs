/*
 * Runs a policy details screen for an ILOE subscription. On start it takes the policy details
 * passed in the shared navigation parameters and publishes them with the auto-payment flag. For
 * non-annual policies that are not cancelled it then loads an installment breakdown, and it logs
 * an open event. The auto-payment toggle asks the user to confirm, sends the new state to the
 * service and fetches the details again. Pay-now and renew each confirm an amount, write flags
 * into the navigation parameters and then navigate to the payment processing screen.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.ILOE;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.ILOE;

namespace BelteZo.Core.Modules.ILOE
{
    public class ILOEPolicyDetailsViewModel : ViewModelBase
    {
        private readonly IILOEService _iloeService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Filled only by GetPolicyInstallmentsBreakdownAsync, with one cell per installment. No
        /// change notification is raised for this field itself, and a failed load does not reset
        /// it.
        /// </summary>
        public IReadOnlyList<ILOEInstallmentCellViewModel> InstallmentCellViewModels;

        public ILOEPolicyDetailsViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService,
            IILOEService iloeService, IDialogService dialogService) : base(taskManagerFactory, navigationService)
        {
            _iloeService = iloeService;
            _dialogService = dialogService;

            // Both handlers run their work through TaskManager, which supplies the cancellation
            // token the inner overloads need.
            UpdateAutoPaymentAsyncCommand = Command<bool>.Async(ExecuteUpdateAutoPaymentCommandAsync);
            PayNowAsyncCommand = Command<ILOEPolicyInstallment>.Async(ExecutePayNowCommandAsync);
        }

        /// <summary>
        /// Holds the last confirmed state. The toggle command gets the requested value as its own
        /// argument, so raising a change on this property without setting it puts the bound toggle
        /// back to this value.
        /// </summary>
        public bool IsAutoPaymentEnabled { get; set; }
        public ILOESubscriptionDetailsV2 ILOESubscriptionDetailsV2 { get; set; }
        public ILOEInstallmentsBreakdown InstallmentsBreakdown { get; set; }

        public override string NavigationKey => "ILOEPolicyDetails";

        public IAsyncCommand<bool> UpdateAutoPaymentAsyncCommand { get; }
        public IAsyncCommand<ILOEPolicyInstallment> PayNowAsyncCommand { get; }

        public override bool CanContinue => true;

        protected override string GetTitle() => LocalizationHelpers.GetString("ILOE_PolicyDetails_Title");

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // With no details passed in, the screen stays empty: no breakdown is loaded and no
            // open event is logged.
            if (NavigationServiceParameters.ILOE.PolicyDetails is null)
            {
                return;
            }

            ILOESubscriptionDetailsV2 = NavigationServiceParameters.ILOE.PolicyDetails;
            RaisePropertyChanged(nameof(ILOESubscriptionDetailsV2));
            // A missing policy or flag counts as disabled.
            IsAutoPaymentEnabled = ILOESubscriptionDetailsV2?.PolicyDetails?.IsAutoPaymentEnabled ?? false;
            RaisePropertyChanged(nameof(IsAutoPaymentEnabled));

            // This is awaited, so the breakdown has loaded, or failed, before the open event is
            // logged.
            await GetPolicyInstallmentsBreakdownAsync(cancellationToken);

            CanContinue = true;

            // Values can be null when the tag or payment option is missing. toggle_status becomes
            // "True" or "False".
            var parameters = new Dictionary<string, string>
            {
                ["policy_status"] = ILOESubscriptionDetailsV2?.Tag?.TagTitle,
                ["policy_type"] = ILOESubscriptionDetailsV2?.PolicyDetails?.PaymentOption,
                ["toggle_status"] = IsAutoPaymentEnabled.ToString()
            };

            EventTracker?.Log("unemployment_ins_policydetailsscreen_open", parameters);
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            // Back always goes to Dashboard, whichever screen came before.
            await NavigateToAsync("Dashboard", NavigationLink.Simple);
        }

        private async Task ExecuteUpdateAutoPaymentCommandAsync(bool isEnabled)
        {
            await TaskManager.ExecuteWithCancellationToken(ct => ExecuteUpdateAutoPaymentCommandAsync(isEnabled, ct));
        }

        private async Task ExecuteUpdateAutoPaymentCommandAsync(bool isEnabled, CancellationToken cancellationToken)
        {
            string message = string.Empty;
            bool isAnnual = ILOESubscriptionDetailsV2?.PolicyDetails?.PaymentOption?.EqualsCI("Annual") ?? false;
            // The dialog text comes from the current state, not from isEnabled. For example, if
            // auto-payment is now on, the user is asked to confirm turning it off.
            if (IsAutoPaymentEnabled)
            {
                message = isAnnual
                    ? LocalizationHelpers.GetString("ILOE_AutoPayment_Annual_TurningOff")
                    : LocalizationHelpers.GetString("ILOE_AutoPayment_NonAnnual_TurningOff");
            }
            else
            {
                message = isAnnual
                    ? LocalizationHelpers.GetString("ILOE_AutoPayment_Annual_TurningOn")
                    : LocalizationHelpers.GetString("ILOE_AutoPayment_NonAnnual_TurningOn");
            }

            string negativeButtonTitle = LocalizationHelpers.GetString("CTA_No_Cancel");
            string positiveButtonTitle = IsAutoPaymentEnabled
                ? LocalizationHelpers.GetString("ILOE_PolicyDetails_PayManually")
                : LocalizationHelpers.GetString("ILOE_PolicyDetails_Activate");

            // The dialog gets CancellationToken.None, so cancelling the task manager token does
            // not close it.
            var response = await _dialogService.ShowAsync(string.Empty, message, negativeButtonTitle,
                positiveButtonTitle, false, CancellationToken.None);
            // Only Cancel stops here, and any other response goes ahead. Raising the change
            // without a new value puts the bound toggle back to the unchanged flag.
            if (response == DialogResponse.Cancel)
            {
                RaisePropertyChanged(nameof(IsAutoPaymentEnabled));
                return;
            }

            try
            {
                // If PolicyDetails is null here, the exception it raises is caught below and
                // logged.
                var autoPaymentRequest = new ILOEAutoPaymentRequest
                {
                    IsAutoPaymentEnabled = isEnabled,
                    SubscriptionId = ILOESubscriptionDetailsV2.PolicyDetails.SubscriptionId
                };
                await _iloeService.PutILOEAutoPaymentStatusAsync(autoPaymentRequest, cancellationToken);

                EventTracker?.Log(isEnabled ? "unemployment_ins_toggle_on" : "unemployment_ins_toggle_off");
                
                // Set only after the PUT succeeds. If the refetch that follows fails, the flag
                // keeps the new value while the details object stays as it was.
                IsAutoPaymentEnabled = isEnabled;

                ILOESubscriptionDetailsV2 = await _iloeService.GetILOESubscriptionDetailsV2Async(cancellationToken);
                RaisePropertyChanged(nameof(ILOESubscriptionDetailsV2));
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                // Raised in every outcome, so on failure the toggle goes back to the last
                // confirmed flag.
                RaisePropertyChanged(nameof(IsAutoPaymentEnabled));
            }
        }

        private async Task GetPolicyInstallmentsBreakdownAsync(CancellationToken cancellationToken)
        {
            // Goes on only when the payment option is not blank, is not "Annual" and the status is
            // not "CANCELLED", all compared case-insensitively. For example, "Monthly" with
            // "ACTIVE" loads the breakdown, while "annual" is skipped.
            if (!(!string.IsNullOrWhiteSpace(ILOESubscriptionDetailsV2?.PolicyDetails?.PaymentOption)
                  && ILOESubscriptionDetailsV2.PolicyDetails.PaymentOption.EqualsCI("Annual") == false
                  && ILOESubscriptionDetailsV2.SubscriptionStatus.EqualsCI("CANCELLED") == false))
            {
                return;
            }

            try
            {
                InstallmentsBreakdown = await _iloeService.GetILOEInstallmentsBreakdownAsync(cancellationToken);

                // Each installment becomes a cell that shares the single PayNowAsyncCommand. A
                // null installment gives a null cell, and a null breakdown or list leaves this
                // field null.
                InstallmentCellViewModels = InstallmentsBreakdown?.Installments
                    ?.Convert(i => ToCellViewModel(i, PayNowAsyncCommand)).AsReadOnly();
            }
            catch (Exception ex)
            {
                // Only the breakdown is cleared here. InstallmentCellViewModels keeps whatever it
                // held before.
                InstallmentsBreakdown = null;
                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                RaisePropertyChanged(nameof(InstallmentsBreakdown));
            }
        }

        /// <summary>
        /// Turns a null installment into a null cell, so a missing item does not reach the cell
        /// constructor.
        /// </summary>
        private static ILOEInstallmentCellViewModel ToCellViewModel(
            ILOEPolicyInstallment installment,
            IAsyncCommand<ILOEPolicyInstallment> payNowCommand)
        {
            if (installment is null)
            {
                return null;
            }

            return new ILOEInstallmentCellViewModel(installment, payNowCommand);
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Continue does not move to another step. It runs the subscribe-or-renew routing
            // below.
            return TaskManager.ExecuteWithCancellationToken(ct => ExecuteRenewNowAsync(ct));
        }

        private async Task ExecutePayNowCommandAsync(ILOEPolicyInstallment installment)
        {
            await TaskManager.ExecuteWithCancellationToken(ct => ExecutePayNowAsync(cancellationToken: ct, installment));
        }

        private async Task ExecutePayNowAsync(CancellationToken cancellationToken, ILOEPolicyInstallment installment)
        {
            // Builds the text as the currency and the amount separated by a space. A missing part
            // becomes an empty string, so with no amount the text is a single space.
            string amountString = $"{installment?.Amount?.Currency} {installment?.Amount?.Amount}";
            string messsage = string.Format(LocalizationHelpers.GetString("ILOE_PolicyDetails_PendingInstallment_PayNow"), amountString);
            var response = await _dialogService?.ShowAsync(message: messsage, cancel: LocalizationHelpers.GetString("CTA_No_Cancel"),
                ok: LocalizationHelpers.GetString("ILOE_PayInstallment_Now"), isDestructive: false, ct: cancellationToken);
            // Any response other than Ok, such as cancel, returns without writing navigation
            // state.
            if (response != DialogResponse.Ok)
            {
                return;
            }
            // Both values are written before navigating, so they are already set in the shared
            // parameters when ILOEProcessingPayment is opened.
            NavigationServiceParameters.ILOE.IsPayingForInstallment = true;
            NavigationServiceParameters.ILOE.Installment = installment;

            EventTracker?.Log("unemployment_ins_pay_now_confirm");
            await NavigateToAsync("ILOEProcessingPayment", NavigationLink.Simple);
        }

        private async Task ExecuteRenewNowAsync(CancellationToken cancellationToken)
        {
            // With no renewal info the text is empty, matches neither "New" nor "Renew", and
            // continue does nothing.
            string nextActionText = ILOESubscriptionDetailsV2?.PolicyStatus?.PolicyRenewalInfo?.CTAAction ?? string.Empty;

            // "New" (in any letter case) goes to premium selection to start a new subscription,
            // with no confirmation dialog.
            if (nextActionText.EqualsCI("New"))
            {
                EventTracker?.Log("Unemployment_ins_subscribe_now_click");
                await NavigateToAsync("ILOESelectPremium", NavigationLink.Simple);

                return;
            }

            if (!nextActionText.EqualsCI("Renew"))
            {
                return;
            }

            EventTracker?.Log("unemployment_ins_renew_now_click");

            // Uses the renewal total in the same "currency amount" form as the installment text.
            string amountString = $"{ILOESubscriptionDetailsV2?.PolicyStatus?.PolicyRenewalInfo?.TotalAmount?.Currency} {ILOESubscriptionDetailsV2?.PolicyStatus?.PolicyRenewalInfo?.TotalAmount?.Amount}";
            string messsage = string.Format(LocalizationHelpers.GetString("ILOE_Renew_Policy_Confirmation"), amountString);
            var response = await _dialogService?.ShowAsync(message: messsage, cancel: LocalizationHelpers.GetString("CTA_No_Cancel"),
                ok: LocalizationHelpers.GetString("ILOE_Confirm_Payment"), isDestructive: false, ct: cancellationToken);
            if (response != DialogResponse.Ok)
            {
                EventTracker?.Log("unemployment_ins_renew_now_decline_payment");
                return;
            }

            // False marks this as a renewal rather than an installment payment. The Installment
            // set by an earlier pay-now is not cleared here.
            NavigationServiceParameters.ILOE.IsPayingForInstallment = false;
            EventTracker?.Log("unemployment_ins_renew_now_confirm_payment");
            await NavigateToAsync("ILOEProcessingPayment", NavigationLink.Simple);
        }
    }
}
