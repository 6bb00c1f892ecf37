/*
 * Backs a screen that shows money-transfer FX rates for a destination country, plus the user's
 * card balance. On start it resets its amount state and resolves a country from a navigation
 * parameter, the user's nationality or an India fallback. It then fetches rates for that country's
 * currency and loads the card balance. Changes to the send amount go through a one-second one-shot
 * timer, so rates are refetched only after input pauses. Country changes return from a modal
 * through OnModalResultAsync, which reads the same "SelectedCountry" parameter as the startup
 * path.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.Consts;
using Serilog;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    /// <summary>
    /// Abstract, and every state property has a private setter, so state changes only through the
    /// start, modal, timer and command flows below.
    /// </summary>
    public abstract class MoneyTransferRatesViewModelBase : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;
        private UserProfile _userProfile;

        /// <summary>
        /// One-shot debounce timer; it is null until StartTimer first creates it and is released
        /// again by CleanupTimer.
        /// </summary>
        private Timer _timer;

        private Country _country;
        public Country Country
        {
            get => _country;
            private set => Set(ref _country, value);
        }

        private CardBalanceDetails _cardBalance;
        public CardBalanceDetails CardBalance
        {
            get => _cardBalance;
            private set => Set(ref _cardBalance, value);
        }

        private MoneyTransferRates _rates;
        public MoneyTransferRates Rates
        {
            get => _rates;
            private set => Set(ref _rates, value);
        }

        /// <summary>
        /// Amount sent in each rates request; it starts at 25, StartAsync and Cleanup reset it to
        /// 25, and UpdateReceiveAmountAsyncCommand replaces it.
        /// </summary>
        decimal _sendAmount = 25m;

        public override string NavigationKey => "MoneyTransferRates";

        private bool _amountIsBelowMinimum;
        public bool AmountIsBelowMinimum
        {
            get => _amountIsBelowMinimum;
            private set => Set(ref _amountIsBelowMinimum, value);
        }

        private bool _isSendingMoney;
        public bool IsSendingMoney
        {
            get => _isSendingMoney;
            private set => Set(ref _isSendingMoney, value);
        }

        /// <summary>
        /// Compared with _sendAmount when the timer fires, and a refetch happens only when they
        /// differ by more than 0.1. StartAsync and Cleanup reset it to zero, so the first debounced
        /// update to any amount above 0.1 triggers a fetch.
        /// </summary>
        public decimal OriginalAmount { get; set; }

        public IAsyncCommand ChangeCountryAsyncCommand { get; }

        public IAsyncCommand<MoneyTransferRate> SendNowAsyncCommand { get; }

        public IAsyncCommand<decimal> UpdateReceiveAmountAsyncCommand { get; }

        public MoneyTransferRatesViewModelBase(ITaskManagerFactory taskManagerFactory,
                                           IMoneyTransferService moneyTransferService,
                                           IUsersService usersService,
                                           INavigationService navigationService,
                                           IDialogService dialogService)
                                           : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _usersService = usersService;

            _dialogService = dialogService;

            ChangeCountryAsyncCommand = Command.Async(ExecuteChangeCountryCommandAsync, CanExecuteChangeCountryCommandAsync);
            SendNowAsyncCommand = Command<MoneyTransferRate>.Async(ExecuteSendNowCommandAsync, CanExecuteSendNowCommandAsync);
            UpdateReceiveAmountAsyncCommand = Command<decimal>.Async(ExecuteUpdateReceiveAmountCommandAsync);
        }

        /// <summary>
        /// Writes the backing fields rather than the properties, so teardown raises no change
        /// notifications; the timer is stopped and its handler detached before the state is
        /// cleared.
        /// </summary>
        public override void Cleanup()
        {
            CleanupTimer();

            _country = null;
            _rates = null;
            _cardBalance = null;

            _sendAmount = 25m;

            _amountIsBelowMinimum = false;
            _isSendingMoney = false;
            OriginalAmount = decimal.Zero;

            base.Cleanup();
        }

        /// <summary>
        /// Called after the country modal closes. Rates are refetched only when none exist yet or
        /// the picked Code2 differs from the current one: picking IN again while IN rates are shown
        /// does nothing. A null country or a blank Code2 just returns a completed task.
        /// </summary>
        public Task OnModalResultAsync()
        {
            Country country = NavigationService.GetParameter<Country>("SelectedCountry");
            if (country != null)
            {
                string countryCode = country.Code2;
                if (!string.IsNullOrWhiteSpace(countryCode))
                {
                    var currentCountryCode = Country?.Code2 ?? string.Empty;
                    if (Rates == null || currentCountryCode != countryCode)
                    {
                        Country = country;

                        return TaskManager.ExecuteWithCancellationToken(GetRatesAsync);
                    }
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Resets the amount state on every start, then resolves the country and fetches rates
        /// before the card balance is loaded.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            _sendAmount = 25m;
            AmountIsBelowMinimum = false;
            OriginalAmount = decimal.Zero;
            IsSendingMoney = false;

            await InitCountryAndGetRatesAsync(cancellationToken);
            await GetCardBalanceAsync(cancellationToken);
        }

        private async Task ExecuteChangeCountryCommandAsync()
        {
            if (IsBusy)
            {
                return;
            }

            // These values tell the country selection screen where to dismiss back to and which
            // transfer type it serves; the chosen country comes back through the "SelectedCountry"
            // parameter read in OnModalResultAsync.
            NavigationService.AddParameter("SelectCountryDismissModalDestination", NavigationKey);
            NavigationServiceParameters.SelectCountryTransferType = "MoneyTransfer";
            NavigationServiceParameters.CountrySelectionOrigin = NavigationKey;
            await NavigateToAsync("CountrySelection", NavigationLink.Modal);
        }

        private void StartTimer()
        {
            // Stopping and then re-enabling restarts the one-second interval, so each amount
            // change pushes the pending fetch back: entering 1, 10 and 100 within a second gives
            // one check, for 100.
            StopTimer();

            if (_timer == null)
            {
                // AutoReset false makes the timer fire once per StartTimer call rather than every
                // second.
                _timer = new Timer
                {
                    Interval = 1000.0D,
                    AutoReset = false
                };
                _timer.Elapsed += OnTimerElapsed;
            }

            _timer.Enabled = true;
        }

        private void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Enabled = false;
            }
        }

        private void CleanupTimer()
        {
            StopTimer();

            if (_timer != null)
            {
                // Detaching the handler means a later tick of this timer no longer reaches
                // OnTimerElapsed.
                _timer.Elapsed -= OnTimerElapsed;
            }
            _timer = null;
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread, not the UI thread. With OriginalAmount 100, a
            // _sendAmount of 100.05 differs by 0.05 and fetches nothing, while 120 differs by 20
            // and fetches. The fetch is fire-and-forget, and its failures go to ErrorHandler.
            if (Math.Abs(OriginalAmount - _sendAmount) > 0.1M)
            {
                TaskManager.ExecuteWithCancellationToken(GetRatesAsync).FireAndForgetSafeAsync(ErrorHandler);
            }
        }

        private async Task ExecuteSendNowCommandAsync(MoneyTransferRate rate)
        {
            try
            {
                // Opens the main money-transfer screen as the new navigation root with its
                // beneficiaries tab selected; the finally block clears IsSendingMoney whether or
                // not navigation succeeds.
                NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
                await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
            }
            catch (Exception error)
            {
                await TaskManager.ExecuteWithCancellationToken(cancellationToken =>
                    ErrorHandler.HandleErrorAsync(error, cancellationToken));
            }
            finally
            {
                IsSendingMoney = false;
            }
        }

        private async Task GetRatesAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Paired with the decrement in finally, so the busy counter returns to its earlier
                // value even after an error or the early return below.
                IncrementBusyCounter();

                // The rates are cleared first and written to the field, not the property, so the
                // single notification in finally announces the final value, whether new rates or
                // null.
                _rates = null;

                // Without a currency no request is sent; a generic error dialog is shown and Rates
                // stays null.
                if (string.IsNullOrWhiteSpace(Country?.Currency))
                {
                    await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, null, showDialog: true);
                    return;
                }

                var request = new MoneyTransferGetFxRatesRequest
                {
                    ToCurrency = Country.Currency,
                    Amount = _sendAmount,
                };

                _rates = await _moneyTransferService.GetFxRatesAsync(request, cancellationToken);
            }
            catch (Exception error)
            {
                // A failed fetch also drops any stored "MoneyTransferSelectRate" navigation
                // parameter along with the rates.
                NavigationService.DeleteParameter("MoneyTransferSelectRate");
                _rates = null;

                await ErrorHandler.HandleErrorAsync(error, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();

                RaisePropertyChanged(nameof(Rates));
            }
        }

        private async Task GetCardBalanceAsync(CancellationToken cancellationToken)
        {
            try
            {
                // As with rates, the field is set directly, and the one notification in finally
                // covers both success and failure.
                _cardBalance = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);
            }
            catch (Exception ex)
            {
                CardBalance = null;
                await (EventTracker?.ErrorAsync(ex));
            }
            finally
            {
                RaisePropertyChanged(nameof(CardBalance));
            }
        }

        private Task ExecuteUpdateReceiveAmountCommandAsync(decimal amount)
        {
            // Only stores the amount and restarts the debounce timer; OnTimerElapsed decides about
            // a second later whether to fetch.
            _sendAmount = amount;
            StartTimer();

            return Task.CompletedTask;
        }

        private async Task InitCountryAndGetRatesAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                // Resolution order: the "SelectedCountry" navigation parameter, then the first
                // entry in the service's country list whose Code3 or Code2 matches the profile's
                // Nationality under EqualsCI, then the India entry.
                Country = NavigationService.GetParameter<Country>("SelectedCountry");
                if (Country == null)
                {
                    if (_userProfile == null)
                    {
                        // The profile is fetched once and kept in _userProfile; Cleanup does not
                        // clear it, so later starts reuse it.
                        _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                    }

                    IReadOnlyList<Country> countryList = await _moneyTransferService.GetMoneyTransferCountriesAsync(cancellationToken);

                    if (countryList.Any())
                    {
                        foreach (var c in countryList)
                        {
                            if (Country != null
                                && (c.Code3.EqualsCI(Country.Code3)
                                    || c.Code2.EqualsCI(Country.Code2)))
                            {
                                Country = c;
                                break;
                            }

                            if (Country == null
                                && (c.Code3.EqualsCI(_userProfile?.Nationality)
                                    || c.Code2.EqualsCI(_userProfile?.Nationality)))
                            {
                                Country = c;
                                break;
                            }
                        }

                        // First returns null if the list has no India entry. Country then stays
                        // null, and GetRatesAsync reports a generic error and sends no request.
                        if (Country == null)
                        {
                            Country = countryList.First(c => c.Code2.EqualsCI("IN") || c.Code3.EqualsCI("IND"));
                        }
                    }
                }

                await GetRatesAsync(cancellationToken);
            }
            catch (Exception error)
            {
                // Failures while loading the profile or the country list end up here; the error is
                // handled first, then the stored rate parameter and the rates are cleared.
                await ErrorHandler.HandleErrorAsync(error, cancellationToken);

                NavigationService.DeleteParameter("MoneyTransferSelectRate");
                Rates = null;
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task<bool> CanExecuteChangeCountryCommandAsync()
        {
            // The country change is blocked while a send is in progress or work is busy.
            return !IsSendingMoney && !IsBusy;
        }

        private async Task<bool> CanExecuteSendNowCommandAsync(MoneyTransferRate rate)
        {
            // Sending uses the same guard and also needs a non-null rate.
            return !IsSendingMoney && !IsBusy && rate != null;
        }
    }
}
