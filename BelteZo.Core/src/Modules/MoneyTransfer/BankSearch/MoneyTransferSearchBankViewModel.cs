/*
 * Lets the user pick a bank for a money transfer to a country passed in through navigation
 * parameters. On start it logs a screen-load event, reads the country, fetches that country's
 * banks from the money transfer service and passes the result through UpdateAllBanksAsyncCommand.
 * The result is null after a failure or when the country code is blank. Selecting a bank stores it
 * in navigation parameters, clears stale IFSC and branch data and dismisses the BeneficiaryDetails
 * modal. Going back dismisses the same modal when the Western Union flag is set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;

namespace BelteZo.Core.Modules.MoneyTransfer.BankSearch
{
    public class MoneyTransferSearchBankViewModel : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;

        public Country SelectedCountry { get; private set; }

        public override string NavigationKey => "MoneyTransferSearchBank";

        public IAsyncCommand<MoneyTransferBank> SelectBankAsyncCommand { get; }
        /// <summary>
        /// Nothing here assigns this command, so the start sequence calls it only when another
        /// party has set it; if it is left unset, the fetched list reaches no one.
        /// </summary>
        public IAsyncCommand<IReadOnlyList<MoneyTransferBank>> UpdateAllBanksAsyncCommand { get; set; }
        public IAsyncCommand<string> NavigateToVideoHelpPageAsyncCommand { get; }


        public MoneyTransferSearchBankViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMoneyTransferService moneyTransferService)
            : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;

            SelectBankAsyncCommand = Command<MoneyTransferBank>.Async(ExecuteSelectBankCommandAsync);
            NavigateToVideoHelpPageAsyncCommand = Command<string>.Async(ExecuteNavigateToVideoHelpPageCommandAsync);
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("MoneyTransfer");
        }

        protected override async Task StartAsync(System.Threading.CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var logEvent = new Dictionary<string, string> { { "ScreenName", NavigationKey }, { "Screen Title", Title } };
            EventTracker?.Log("v3_mt_screen_load", logEvent);

            SelectedCountry = NavigationService.GetParameter<Country>("SelectedCountry");
            IReadOnlyList<MoneyTransferBank> banks = null;
            try
            {
                // The busy counter is raised inside try and lowered in finally, so every path,
                // including a failed fetch, leaves it balanced.
                IncrementBusyCounter();
                var countryCode2 = SelectedCountry.Code2;
                // A blank or whitespace code skips the service call, leaving banks null.
                if (!string.IsNullOrWhiteSpace(countryCode2))
                {
                    banks = await _moneyTransferService.GetBanksByCountryCode2Async(countryCode2, cancellationToken);

                    if (banks.Any())
                    {
                        foreach (var bank in banks)
                            bank.AccountNumberLimits.ToList().Sort();
                    }
                }

            }
            catch (Exception error)
            {
                // Drops any partial result so the finally block reports null rather than leftover
                // data.
                banks = null;
                await ErrorHandler.HandleErrorAsync(error, cancellationToken: cancellationToken);
            }
            finally
            {
                // Runs after both success and failure, so the receiver is called every time; null
                // stands for a blank country code or an error.
                var updateBanksTask = UpdateAllBanksAsyncCommand?.ExecuteAsync(banks);
                if (updateBanksTask != null)
                    await updateBanksTask;
                DecrementBusyCounter();
            }

        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            // When this flag is set, back closes the BeneficiaryDetails modal instead of taking
            // the base back navigation.
            if (NavigationService.GetParameter<bool>("IsWesternUnionSelectBank") == true)
            {
                var modalNavigationKey = "BeneficiaryDetails";
                await NavigationService.DismissModalAsync(modalNavigationKey);
            }
            else { await base.ExecuteGoBackCommandAsync(); }
        }

        private async Task ExecuteSelectBankCommandAsync(MoneyTransferBank bank)
        {
            // A null bank is ignored: nothing is logged, stored or dismissed.
            if (bank is not null)
            {
                var logEvent = new Dictionary<string, string>
                { { "ScreenName", NavigationKey }, { "Screen Title", Title }, { "Source", bank.Name }, { "Beneficiary Country", SelectedCountry.Name } };
                EventTracker?.Log("v3_mt_list_item_selected", logEvent);

                // Only for a country whose code matches "IN" case-insensitively is any stored IFSC
                // code removed, so a code from an earlier choice is not carried forward.
                if (SelectedCountry?.Code2.EqualsCI("IN") == true)
                    NavigationService.DeleteParameter("IFSCCode");

                // The bank is stored under two keys: this screen's navigation key and
                // "SelectedBank".
                NavigationService.AddParameter(NavigationKey, bank);

                var bankDetails = new Dictionary<string, string> { { "Beneficiary Country", SelectedCountry.Name }, { "Bank Name", bank.Name } };
                EventTracker?.Log("transfer_select_bank", bankDetails);

                NavigationService.AddParameter("SelectedBank", bank);
                // Clearing the flag sends a later back press down the normal path, and deleting
                // the branch parameter drops any branch chosen for an earlier bank.
                NavigationService.AddParameter("IsWesternUnionSelectBank", false);
                NavigationService.DeleteParameter("MoneyTransferSearchBankBranch");

                var modalNavigationKey = "BeneficiaryDetails";
                await NavigationService.DismissModalAsync(modalNavigationKey);

                // Stories are considered only after the modal has closed, and only for banks that
                // need no branch.
                if (bank?.RequiresBranch == false)
                    await MoneyTransferHelpers.LoadMTStoriesIfEligible("AddBeneficiary_AccountNumber");
            }
        }

        private async Task ExecuteNavigateToVideoHelpPageCommandAsync(string identifier)
        {
            // The shared helper receives this screen's navigation key along with the video
            // identifier.
            await MoneyTransferHelpers.ExecuteNavigateToVideoHelpPageCommandAsync(identifier, NavigationKey);
        }
    }
}
