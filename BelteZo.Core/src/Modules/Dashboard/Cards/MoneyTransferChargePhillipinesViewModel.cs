/*
 * Backs a dashboard card that shows a bank-transfer rate prefixed with PHP for the user's
 * nationality, tracks whether the user has yet to make a first transfer, and starts the
 * money-transfer flow when its send command runs. StartAsync first reads the cached profile and
 * matches its nationality against the money-transfer country list to build DraraRixRates, then
 * queries loyalty details to fill IsFirstTransfer. The send command clears and rewrites the shared
 * NavigationServiceParameters.MoneyTransfer state, then either hands off to the deep-linking
 * service or navigates to the main money-transfer screen, and logs a submit event with its
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Models;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class MoneyTransferChargePhillipinesViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IDeepLinkingService _deepLinkingService;

        private UserProfile _userProfile;
        private bool _isSendingMoney;
        private bool _isFirstTransfer;
        /// <summary>
        /// Fixed display strings for a send amount and a receive amount; as readonly fields they
        /// never change and raise no change notification.
        /// </summary>
        public readonly string SendRateMoney = "1,000";
        public readonly string ReceiveRateMoney = "< 900";
        /// <summary>
        /// Backing field for DraraRixRates; GetUserProfileAsync writes it directly and raises the
        /// change notification itself.
        /// </summary>
        private string _draraRixRates;

        public override string NavigationKey => "DashboardCardsMoneyTransfer";

        public IAsyncCommand SendMoneyAsyncCommand { get; }

        /// <summary>
        /// Has no change notification of its own, so a bound view only sees the value if it reads
        /// it after GetUserProfileAsync has run.
        /// </summary>
        public string UserNationality { get; private set; }

        public string MoneyTransferFees { get; private set; }        

        public bool IsSendingMoney
        {
            get => _isSendingMoney;
            private set => Set(ref _isSendingMoney, value);
        }

        public bool IsFirstTransfer
        {
            get => _isFirstTransfer;
            private set => Set(ref _isFirstTransfer, value);
        }

        public string DraraRixRates
        {
            get => _draraRixRates;
            private set => Set(ref _draraRixRates, value);
        }


        public MoneyTransferChargePhillipinesViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService,
            IMoneyTransferService moneyTransferService,
            IDeepLinkingService deepLinkingService)
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _moneyTransferService = moneyTransferService;
            _deepLinkingService = deepLinkingService;

            // The command runs ExecuteSendMoneyCommandAsync, gated by the base class's
            // DefaultCanExecuteAsync.
            SendMoneyAsyncCommand = Command.Async(ExecuteSendMoneyCommandAsync, DefaultCanExecuteAsync);
        }

        protected override async Task StartAsync(System.Threading.CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // The profile must load before loyalty details. It fills DraraRixRates, and a failure
            // here propagates out of StartAsync before loyalty details are fetched.
            await GetUserProfileAsync(cancellationToken);
            await GetUserLoyaltyDetails(cancellationToken);
        }

        public Task OnModalResultAsync()
        {
            return Task.CompletedTask;
        }

        private async Task GetUserProfileAsync(System.Threading.CancellationToken cancellationToken)
        {
            // The profile is read from the cache once per instance; a null result leaves the field
            // null, so the next start tries again.
            if (_userProfile is null)
            {
                _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            }

            if (_userProfile != null)
            {
                UserNationality = _userProfile.Nationality;
            }

            // The country list is fetched even when there is no profile, in which case the
            // nationality compared below is null.
            var moneyTransferCountries = await _moneyTransferService.GetMoneyTransferCountriesAsync(cancellationToken);

            string bankTransferRate = string.Empty;

            if (moneyTransferCountries.Any())
            {
                foreach (var transferCountry in moneyTransferCountries)
                {
                    // A country matches on either its Code3 or its Code2 value, compared with
                    // EqualsCI, and the break makes the first match win.
                    if (transferCountry.Code3.EqualsCI(_userProfile?.Nationality)
                        || transferCountry.Code2.EqualsCI(_userProfile?.Nationality))
                    {
                        // Rounded to two decimals, then formatted with the current culture: for
                        // example, a rate of 57.4567 becomes "57.46", giving "PHP 57.46".
                        bankTransferRate = Math.Round(transferCountry.Rates.BankTransferRate, 2).ToString();
                        break;
                    }
                }
            }

            // With no matching country the rate stays empty and the text is just "PHP " with a
            // trailing space.
            _draraRixRates = "PHP " + bankTransferRate;
            RaisePropertyChanged(nameof(DraraRixRates));
        }

        private async Task GetUserLoyaltyDetails(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                MoneyTransferLoyaltyDetails moneyTransferLoyaltyDetailsResult = await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(false, cancellationToken);

                // A null result counts as not a first transfer; on an exception the previous value
                // is kept, which is false on a fresh instance.
                _isFirstTransfer = moneyTransferLoyaltyDetailsResult?.IsFirstTransfer ?? false;
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // Raised in finally, so the view re-reads IsFirstTransfer whether the fetch
                // succeeded or failed.
                RaisePropertyChanged(nameof(IsFirstTransfer));
            }
        }

        private async Task ExecuteSendMoneyCommandAsync()
        {
            string errorMessage = string.Empty;

            try
            {
                // Stops a second run from starting while the view model is busy or a send is
                // already in flight.
                if (IsBusy || IsSendingMoney)
                {
                    return;
                }

                IsSendingMoney = true;

                // Resets the shared money-transfer navigation parameters before this flow writes
                // its own destination and tab.
                NavigationHelpersCore.ClearMoneyTransferNavigationParameters(NavigationService);

                NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.International;

                // When stories are enabled or GetGoldIncentiveEligibility returns true, routing
                // goes through the deep-link handler; the return skips the tab selection and root
                // navigation below.
                if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled || MoneyTransferHelpers.GetGoldIncentiveEligibility())
                {
                    // Passes a default token, so this hand-off cannot be cancelled; the fallback
                    // asks for an error to be shown and gives an empty NavigateTo.
                    await _deepLinkingService?.HandleDeepLinkAsync(
                        "/moneytransfer",
                        cancellationToken: default,
                        deepLinkFallbackBehaviour: new DeepLinkFallbackBehaviour()
                        {
                            ShowError = true,
                            NavigateTo = string.Empty
                        });
                    return;
                }

                NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;

                // Navigates with NavigationLink.Root to the main money-transfer screen, with the
                // top-tab parameter already set to Beneficiaries.
                await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
            }
            catch (Exception ex)
            {
                // The captured message decides the status that finally logs.
                errorMessage = ex.Message;
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                IsSendingMoney = false;

                // Status is "fail" only when a non-blank error message was captured; this block
                // runs after every path, including both returns.
                string status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";

                Dictionary<string, string> customDimensions = new Dictionary<string, string>
                {
                    ["ScreenName"] = NavigationKey,
                    ["Error Message"] = errorMessage ?? string.Empty,
                    ["Status"] = status ?? string.Empty
                };

                EventTracker?.Log("v3_mt_continue_button_submit", customDimensions);
            }
        }
    }
}
