/*
 * Drives a modal screen that lists the branches of a bank chosen earlier. On start it reads that
 * bank from the navigation parameters, fetches its branches through the money transfer service,
 * and hands the result to a command that the view assigns. Picking a branch logs analytics events
 * and stores the branch as a navigation parameter. It then dismisses the modal back to beneficiary
 * details and may load stories. When a navigation flag is set, going back also takes a separate
 * path.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.MoneyTransfer.BankSearch
{
    public class MoneyTransferSearchBankBranchViewModel : BelteZo.Base.ViewModels.ViewModelBase
    {
        public override string NavigationKey => "MoneyTransferSearchBankBranch";

        private readonly IMoneyTransferService _moneyTransferService;

        public IAsyncCommand<MoneyTransferBankBranch> SelectBranchAsyncCommand { get; }
        /// <summary>
        /// Settable so the view can supply it. StartAsync calls it only if it is assigned before
        /// loading finishes, and otherwise the fetched list is dropped.
        /// </summary>
        public IAsyncCommand<IReadOnlyList<MoneyTransferBankBranch>> UpdateAllBranchesAsyncCommand { get; set; }
        public IAsyncCommand<string> NavigateToVideoHelpPageAsyncCommand { get; }

        /// <summary>
        /// Read from navigation parameters on every access. ExecuteSelectBranchCommandAsync uses
        /// its Name, so the country parameter must be present before a branch is selected.
        /// </summary>
        public Models.Api.Country SelectedCountry => NavigationService.GetParameter<Models.Api.Country>("SelectedCountry");

        public MoneyTransferSearchBankBranchViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMoneyTransferService moneyTransferService) : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;

            SelectBranchAsyncCommand = Command<MoneyTransferBankBranch>.Async(ExecuteSelectBranchCommandAsync);
            NavigateToVideoHelpPageAsyncCommand = Command<string>.Async(ExecuteNavigateToVideoHelpPageCommandAsync);
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("MoneyTransfer");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var eventTags = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title }
            };
            EventTracker?.Log("v3_mt_screen_load", eventTags);

            // Stays null when no bank parameter exists, so the view then receives null rather than
            // an empty list.
            IReadOnlyList<MoneyTransferBankBranch> branches = null;
            try
            {
                IncrementBusyCounter();

                var selectedBank = NavigationService.GetParameter<MoneyTransferBank>("MoneyTransferSearchBank");

                if (selectedBank != null)
                {
                    branches = await _moneyTransferService.GetBankBranchesAsync(selectedBank.Id, cancellationToken);
                }
            }
            catch (Exception exception)
            {
                // Makes sure the update command receives null after any failure in the lookup or
                // fetch.
                branches = null;
                await ErrorHandler.HandleErrorAsync(exception, cancellationToken);
            }
            finally
            {
                // Placed in finally so the view is updated on success, failure or skip alike. The
                // busy counter drops only after the view has the list.
                if (UpdateAllBranchesAsyncCommand != null)
                {
                    await UpdateAllBranchesAsyncCommand.ExecuteAsync(branches);
                }
                DecrementBusyCounter();
            }
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            // With this flag set, the selected bank is cleared and the modal is dismissed straight
            // to beneficiary details instead of the default back navigation.
            if (NavigationService.GetParameter<bool>("IsWesternUnionSelectBank"))
            {
                NavigationService.DeleteParameter("SelectedBank");

                var navigationKey = "BeneficiaryDetails";
                await NavigationService.DismissModalAsync(navigationKey);
            }
            else
            {
                await base.ExecuteGoBackCommandAsync();
            }
        }

        private async Task ExecuteSelectBranchCommandAsync(MoneyTransferBankBranch branch)
        {
            // A null selection is ignored: it logs no events and does not navigate.
            if (branch == null)
            {
                return;
            }

            var eventTags = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title },
                { "Source", branch.Name },
                { "Beneficiary Country", SelectedCountry.Name }
            };
            EventTracker?.Log("v3_mt_list_item_selected", eventTags);

            // Stored under this screen's navigation key, so whoever reads the chosen branch must
            // use that key.
            NavigationService.AddParameter(NavigationKey, branch);

            var properties = new Dictionary<string, string>
            {
                { "Beneficiary Country", SelectedCountry.Name },
                { "Branch Name", branch.Name }
            };
            EventTracker?.Log("transfer_select_branch", properties);

            var navigationKey = "BeneficiaryDetails";
            await NavigationService.DismissModalAsync(navigationKey);

            // Runs only after the modal has been dismissed.
            await MoneyTransferHelpers.LoadMTStoriesIfEligible("AddBeneficiary_AccountNumber", true);
        }

        private async Task ExecuteNavigateToVideoHelpPageCommandAsync(string identifier)
        {
            // Passes this screen's navigation key so the shared helper knows which screen opened
            // the help page.
            await MoneyTransferHelpers.ExecuteNavigateToVideoHelpPageCommandAsync(identifier, NavigationKey);
        }
    }
}
