/*
 * Shows the screen reached after a salary advance is granted and routes the user onward from it.
 * Continue and Back both send the user to the money-transfer main screen with its Beneficiaries
 * tab selected. Check Balance asks the rating service whether an in-app rating prompt may appear,
 * then opens either the rating screen or the Dashboard. Download Receipt copies the advance's
 * receipt URL into the shared navigation parameters and opens a document preview. The busy-counter
 * overrides keep Continue disabled while any of this work is in progress.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.InAppRating;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceCongratulationsViewModel : ViewModelBase
    {
        /// <summary>
        /// Queried only by Check Balance, to decide between the in-app rating screen and the
        /// Dashboard.
        /// </summary>
        private readonly IInAppRatingService _ratingService;

        public IAsyncCommand CheckBalanceAsyncCommand { get; private set; }

        public IAsyncCommand DownloadReceiptAsyncCommand { get; private set; }

        /// <summary>
        /// Starts true and is set back to true on every StartAsync; nothing in this class sets it
        /// to false.
        /// </summary>
        public bool IsShowingFirstInstallment { get; private set; } = true;

        public SalaryAdvanceCongratulationsViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IInAppRatingService ratingService)
            : base(taskManagerFactory, navigationService)
        {
            _ratingService = ratingService;

            // The parameterless handler forwards to its CancellationToken overload through
            // TaskManager, so the work can be cancelled.
            CheckBalanceAsyncCommand = Command.Async(ExecuteCheckBalanceCommandAsync);
            DownloadReceiptAsyncCommand = Command.Async(DownloadReceiptCommandAsync);
        }

        public override string NavigationKey => "SalaryAdvanceCongratulations";

        protected override void IncrementBusyCounter()
        {
            base.IncrementBusyCounter();

            // Recomputed after the base call so that IsBusy already reflects the new count;
            // Continue stays off while the counter is above zero.
            CanContinue = !IsBusy;
        }

        protected override void DecrementBusyCounter()
        {
            base.DecrementBusyCounter();

            CanContinue = !IsBusy;
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("SalaryAdvance_SalaryAdvance");
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Back does not return to the previous page; like Continue, it goes to the
            // beneficiaries tab.
            return TaskManager.ExecuteWithCancellationToken(ct =>
            {
                return NavigateToMoneyTransferBeneficiariesAsync(ct);
            });
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Reset on each start, so a revisited screen always opens on the first installment.
            IsShowingFirstInstallment = true;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // The event is logged before navigating, so it is recorded even if navigation fails.
            EventTracker?.Log("SA_success_sendmoneyhome");

            await NavigateToMoneyTransferBeneficiariesAsync(cancellationToken);
        }

        private async Task ExecuteCheckBalanceCommandAsync()
        {
            await TaskManager.ExecuteWithCancellationToken(ExecuteCheckBalanceCommandAsync);
        }

        private async Task ExecuteCheckBalanceCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                EventTracker?.Log("SA_success_checkbalance");

                // always reset
                NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.Unknown;

                // Clearing the flow first keeps a flow value from an earlier visit from reaching
                // this navigation.
                var response = await _ratingService.GetShowRatingAsync(cancellationToken);
                // A null response counts the same as CanShowInApp being false, so the user goes to
                // the Dashboard.
                if (response?.CanShowInApp == true)
                {
                    // The flow is set before navigating so the rating screen can read which flow
                    // started it.
                    NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.SalaryAdvanceFlow;

                    await NavigateToAsync(
                        "InAppRating",
                        NavigationLink.Simple);
                }
                else
                {
                    await NavigateToAsync(
                        "Dashboard",
                        NavigationLink.Simple);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the rating service, is logged and the user still
                // lands on the Dashboard.
                await EventTracker.ErrorAsync(ex);
                await NavigateToAsync(
                    "Dashboard",
                    NavigationLink.Simple);
            }
            finally
            {
                // Runs even after an exception, so each increment above is matched by exactly one
                // decrement.
                DecrementBusyCounter();
            }
        }

        private async Task DownloadReceiptCommandAsync()
        {
            // The DocumentPreview screen reads the URL and name from the shared parameters, so
            // both must be set before navigating; this screen's key is passed as the source.
            NavigationServiceParameters.DocumentUrl = NavigationServiceParameters.SalaryAdvance.ReceiptUrl;
            NavigationServiceParameters.HR.Documents.DocumentName = LocalizationHelpers.GetString("SA_Receipt");
            await Container.Current.Resolve<INavigationService>()?.NavigateToAsync(
                "SalaryAdvanceCongratulations",
                "DocumentPreview",
                NavigationLink.Simple);
        }

        private async Task NavigateToMoneyTransferBeneficiariesAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                // The tab must be chosen before navigating so that MoneyTransferMain opens on
                // Beneficiaries.
                NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
                await NavigateToAsync(
                    "MoneyTransferMain",
                    NavigationLink.Simple);
            }
            catch (Exception ex)
            {
                // After logging, the same navigation is tried once more; if that also throws, the
                // exception leaves the method, but the finally block still decrements the counter.
                await EventTracker.ErrorAsync(ex);
                NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
                await NavigateToAsync(
                    "MoneyTransferMain",
                    NavigationLink.Simple);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
    }
}
