/*
 * Backs a dashboard money-transfer card whose texts depend on the user's nationality. For IND, PAK
 * and NPL it builds a bank-transfer rate with a currency prefix and a flag code; for IND and NPL
 * it also builds an AED fee, and any profile gets a fixed exchange-house rate. StartAsync reads
 * the cached profile, derives these values and raises their change notifications, then fetches
 * loyalty details into IsFirstTransfer and IsLoyalty. The send command clears and refills the
 * shared NavigationServiceParameters.MoneyTransfer state, then either hands off to the
 * deep-linking service or navigates to the main money-transfer screen, and logs a submit event
 * with its outcome.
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
    public class MoneyTransferChargeViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IDeepLinkingService _deepLinkingService;

        private UserProfile _userProfile;
        private bool _isSendingMoney;
        private bool _isFirstTransfer;
        private bool _isLoyalty;
        private string _draraRixRates;
        /// <summary>
        /// Set to the fixed "AED 17" only when a profile is present; otherwise it stays null.
        /// </summary>
        private string _exchangeHouseRates;
        /// <summary>
        /// Two-letter flag code written directly by GetUserProfileAsync, and only for IND, PAK and
        /// NPL nationalities.
        /// </summary>
        private string _selectedCountryFlagCode;

        public override string NavigationKey => "DashboardCardsMoneyTransfer";

        public IAsyncCommand SendMoneyAsyncCommand { get; }

        public string UserNationality { get; private set; }

        /// <summary>
        /// Stays null unless the nationality is IND or NPL; see SetMoneyTransferFee.
        /// </summary>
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

        public bool IsLoyalty
        {
            get => _isLoyalty;
            private set => Set(ref _isLoyalty, value);
        }

        public string DraraRixRates
        {
            get => _draraRixRates;
            private set => Set(ref _draraRixRates, value);
        }

        public string ExchangeHouseRates
        {
            get => _exchangeHouseRates;
            private set => Set(ref _exchangeHouseRates, value);
        }

        public string SelectedCountryFlagCode
        {
            get => _selectedCountryFlagCode;
            private set => Set(ref _selectedCountryFlagCode, value);
        }

        public MoneyTransferChargeViewModel(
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

        public Task OnModalResultAsync()
        {
            return Task.CompletedTask;
        }

        protected override async Task StartAsync(System.Threading.CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // GetUserProfileAsync does not catch its own exceptions, so a failure there ends
            // StartAsync before loyalty details are fetched.
            await GetUserProfileAsync(cancellationToken);
            await GetUserLoyaltyDetails(cancellationToken);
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

                // Only IND and NPL get a fee, with fallback amounts of 7 and 10; any other
                // nationality, PAK included, leaves MoneyTransferFees unset.
                if (UserNationality?.EqualsCI("IND") == true)
                {
                    SetMoneyTransferFee("7");
                }
                else if (UserNationality?.EqualsCI("NPL") == true)
                {
                    SetMoneyTransferFee("10");
                }

                // Fetched only when a profile exists; without one, every derived text keeps its
                // previous value.
                var moneyTransferCountries = await _moneyTransferService.GetMoneyTransferCountriesAsync(cancellationToken);

                string bankTransferRate = string.Empty;

                // Written straight to the field; its notification is raised at the end of the
                // method along with the others.
                _exchangeHouseRates = "AED 17";

                if (moneyTransferCountries.Any())
                {
                    foreach (var transferCountry in moneyTransferCountries)
                    {
                        // A country matches on either its Code3 or its Code2 value, compared with
                        // EqualsCI, and the break makes the first match win.
                        if (transferCountry.Code3.EqualsCI(_userProfile?.Nationality)
                            || transferCountry.Code2.EqualsCI(_userProfile?.Nationality))
                        {
                            // Rounded to two decimals, then formatted with the current culture:
                            // for example, a rate of 83.1249 becomes "83.12", giving "INR 83.12"
                            // for IND.
                            bankTransferRate = Math.Round(transferCountry.Rates.BankTransferRate, 2).ToString();
                            break;
                        }
                    }
                }

                // The nationality picks the currency prefix and the flag code. For any other
                // nationality neither field is written, so DraraRixRates keeps its previous value
                // even though a rate was looked up. A listed nationality with no country entry
                // yields just the prefix and a space, for example "PKR ".
                if (UserNationality?.EqualsCI("IND") == true)
                {
                    _selectedCountryFlagCode = "IN";
                    _draraRixRates = "INR " + bankTransferRate;
                }
                else if (UserNationality?.EqualsCI("PAK") == true)
                {
                    _selectedCountryFlagCode = "PK";
                    _draraRixRates = "PKR " + bankTransferRate;
                }
                else if (UserNationality?.EqualsCI("NPL") == true)
                {
                    _selectedCountryFlagCode = "NP";
                    _draraRixRates = "NPR " + bankTransferRate;
                }
            }

            // Raised whatever the outcome, so the view re-reads these four values even when the
            // profile was null and nothing changed.
            RaisePropertyChanged(nameof(DraraRixRates));
            RaisePropertyChanged(nameof(ExchangeHouseRates));
            RaisePropertyChanged(nameof(UserNationality));
            RaisePropertyChanged(nameof(MoneyTransferFees));
        }

        /// <summary>
        /// Uses the profile's own fee when it has one and the given fallback amount otherwise,
        /// prefixed with AED: a profile fee of 5 gives "AED 5", and no profile fee for IND gives
        /// "AED 7". The null-forgiving operator relies on callers invoking this only after checking
        /// that _userProfile is not null, as GetUserProfileAsync does.
        /// </summary>
        private void SetMoneyTransferFee(string defaultCurrency)
        {
            if (_userProfile!.MoneyTransferFees != null)
            {
                MoneyTransferFees = "AED " + _userProfile.MoneyTransferFees;
            }
            else
            {
                MoneyTransferFees = "AED " + defaultCurrency;
            }
        }

        private async Task GetUserLoyaltyDetails(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                MoneyTransferLoyaltyDetails moneyTransferLoyaltyDetailsResult = await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(false, cancellationToken);

                // A null result makes both flags false; on an exception both keep their previous
                // values, which are false on a fresh instance.
                _isFirstTransfer = moneyTransferLoyaltyDetailsResult?.IsFirstTransfer ?? false;
                _isLoyalty = moneyTransferLoyaltyDetailsResult?.IsLoyalty ?? false;
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // Raised in finally, so the view re-reads both flags whether the fetch succeeded
                // or failed.
                RaisePropertyChanged(nameof(IsFirstTransfer));
                RaisePropertyChanged(nameof(IsLoyalty));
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
                // runs after every path, including the early return and the deep-link return.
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
