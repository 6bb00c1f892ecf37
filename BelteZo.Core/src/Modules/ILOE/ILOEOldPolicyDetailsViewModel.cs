/*
 * Shows an older ILOE policy that arrives through navigation parameters, loads its installment
 * breakdown when it is not paid annually, and lets the user switch auto-payment on or off after
 * confirming a dialog. StartAsync copies the policy and its auto-payment flag from
 * NavigationServiceParameters and then fetches the breakdown. The toggle command runs under
 * TaskManager, which supplies the cancellation token. It re-raises IsAutoPaymentEnabled on every
 * exit, so a bound switch returns to the stored value when the user cancels or the request fails.
 */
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
using BelteZo.Models.ILOE.ILOEOld;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.ILOE
{
    public class ILOEOldPolicyDetailsViewModel : ViewModelBase
    {
        private readonly IILOEService _iloeService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// A plain auto-property without notification, so the code raises PropertyChanged by hand
        /// after each change. It holds the last confirmed state, while the command argument carries
        /// the state the user requested.
        /// </summary>
        public bool IsAutoPaymentEnabled { get; set; }

        public override string NavigationKey => "ILOEOldPolicyDetails";

        public ILOEOldPolicyDetails PolicyDetails { get; set; }

        public ILOEInstallmentsBreakdown InstallmentsBreakdown { get; set; }

        public IAsyncCommand<bool> UpdateAutoPaymentAsyncCommand { get; }

        public ILOEOldPolicyDetailsViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IILOEService iloeService, IDialogService dialogService) : base(taskManagerFactory, navigationService)
        {
            _iloeService = iloeService;
            _dialogService = dialogService;

            UpdateAutoPaymentAsyncCommand = Command<bool>.Async(ExecuteUpdateAutoPaymentCommandAsync);
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("ILOE_PolicyDetails_Title");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            EventTracker?.Log("unemployment_ins_policydetailsscreen_open");

            // With no policy passed in, PolicyDetails stays null and the breakdown fetch, which
            // reads PolicyDetails, is skipped.
            if (NavigationServiceParameters.ILOE.OldPolicyDetails is null)
                return;

            PolicyDetails = NavigationServiceParameters.ILOE.OldPolicyDetails;
            RaisePropertyChanged(nameof(PolicyDetails));
            IsAutoPaymentEnabled = PolicyDetails.IsAutoPaymentEnabled;
            RaisePropertyChanged(nameof(IsAutoPaymentEnabled));

            await GetPolicyInstallmentsBreakdownAsync(cancellationToken);
        }

        /// <summary>
        /// Command entry point. It hands the work to TaskManager, which provides the cancellation
        /// token for the dialog and the service call.
        /// </summary>
        private async Task ExecuteUpdateAutoPaymentCommandAsync(bool isEnabled)
        {
            await TaskManager.ExecuteWithCancellationToken(ct => ExecuteUpdateAutoPaymentCommandAsync(isEnabled, ct));
        }

        private async Task ExecuteUpdateAutoPaymentCommandAsync(bool isEnabled, CancellationToken cancellationToken)
        {
            var cancelButton = LocalizationHelpers.GetString("CTA_No_Cancel");
            // The dialog text follows the current state, not the request. For example, with
            // IsAutoPaymentEnabled true the user flips the switch to false, and the
            // off-confirmation is shown with a pay-manually button.
            var messageContent = IsAutoPaymentEnabled ? LocalizationHelpers.GetString("ILOE_PolicyDetails_AutoPaymentOffConfirmation") : LocalizationHelpers.GetString("ILOE_PolicyDetails_AutoPaymentOnConfirmation");
            var okButton = IsAutoPaymentEnabled ? LocalizationHelpers.GetString("ILOE_PolicyDetails_PayManually") : LocalizationHelpers.GetString("ILOE_PolicyDetails_Activate");
            var dialogResponse = await _dialogService.ShowAsync(string.Empty, messageContent, cancelButton, okButton, false, cancellationToken);

            // Re-raising without changing the value makes the bound switch revert to the stored
            // state.
            if (dialogResponse is DialogResponse.Cancel)
            {
                RaisePropertyChanged(nameof(IsAutoPaymentEnabled));
                return;
            }

            try
            {
                var iloeRequest = new ILOEOldAutoPaymentRequest
                {
                    IsAutoPaymentEnabled = isEnabled,
                    SubscriptionId = PolicyDetails.SubscriptionId
                };

                await _iloeService.PutILOEOldAutoPaymentStatusAsync(iloeRequest, cancellationToken);
                EventTracker?.Log(isEnabled ? "unemployment_ins_toggle_on" : "unemployment_ins_toggle_off");
                // The value is updated only after the service call returns, so an exception leaves
                // the previous state in place.
                IsAutoPaymentEnabled = isEnabled;
            }
            catch (Exception exception)
            {
                await EventTracker.ErrorAsync(exception);
            }
            finally
            {
                // Raised on success and on failure, so the view always matches
                // IsAutoPaymentEnabled.
                RaisePropertyChanged(nameof(IsAutoPaymentEnabled));
            }
        }

        private async Task GetPolicyInstallmentsBreakdownAsync(CancellationToken cancellationToken)
        {
            // The breakdown is fetched only for a non-empty option other than "Annual", compared
            // with EqualsCI. For example, "Monthly" fetches, while "annual" or whitespace skips
            // the fetch and leaves InstallmentsBreakdown untouched.
            if (!string.IsNullOrWhiteSpace(PolicyDetails.PaymentOption) && !PolicyDetails.PaymentOption.EqualsCI("Annual"))
            {
                try
                {
                    InstallmentsBreakdown = await _iloeService.GetILOEOldInstallmentsBreakdownAsync(cancellationToken);
                }
                catch (Exception exception)
                {
                    // Cleared on failure, so an earlier breakdown is not shown for this policy.
                    InstallmentsBreakdown = null;
                    await EventTracker.ErrorAsync(exception);
                }
                finally
                {
                    RaisePropertyChanged(nameof(InstallmentsBreakdown));
                }
            }
        }
    }
}
