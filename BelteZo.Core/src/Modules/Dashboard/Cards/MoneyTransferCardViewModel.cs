/*
 * Drives the dashboard's send-money card: it picks a destination corridor, works out which
 * transfer methods that corridor offers, shows the exchange rate for the chosen method and starts
 * the money transfer flow. Startup runs three steps in order: it loads the cached user profile,
 * then the corridor (from a navigation parameter, the user's nationality or a fixed fallback),
 * then the rate, because each step reads the previous step's result. A changed country comes back
 * through the modal result handler, which recomputes the method flags, transfer type and rate from
 * the new corridor. The send command writes the corridor and transfer type into navigation
 * parameters, continues through a deep link or goes directly to the main transfer screen, and logs
 * two analytics events.
 */
using System;
using System.Collections.Generic;
using System.Threading;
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
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class MoneyTransferCardViewModel : ViewModelBase, IModalPresenterViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IDeepLinkingService _deepLinkingService;
        /// <summary>
        /// Amount reported in the analytics events; it is reset to 25 on each start and otherwise
        /// changed only by the update-send-amount command.
        /// </summary>
        private decimal _sendAmount = 25;
        const string SEND_MONEY_METHOD = "MoneyTransfer";
        const string MONEY_TRANSFER_METHOD_BANKTRANSFER = "BANKTRANSFER";
        const string MONEY_TRANSFER_METHOD_CASHPICKUP = "CASHPICKUP";
        private UserProfile _userProfile;

#region Properties

        private bool isBankTransferCountry;

        /// <summary>
        /// Set when the corridor lists a BANKTRANSFER method (ignoring case); together with the
        /// cash pickup flag it decides the default transfer type.
        /// </summary>
        public bool IsBankTransferCountry
        {
            get => isBankTransferCountry;
            private set => Set(ref isBankTransferCountry, value);
        }

        private bool isCashPickupCountry;

        public bool IsCashPickupCountry
        {
            get => isCashPickupCountry;
            private set => Set(ref isCashPickupCountry, value);
        }

        private decimal _fxRate;

        public decimal FxRate
        {
            get => _fxRate;
            private set => Set(ref _fxRate, value);
        }

        private string _transferType;

        public string TransferType
        {
            get => _transferType;
            private set => Set(ref _transferType, value);
        }

        private Corridor _country;

        /// <summary>
        /// Code inside this class writes the backing field directly and raises the Country change
        /// itself once the dependent state is updated.
        /// </summary>
        public Corridor Country
        {
            get => _country;
            set => Set(ref _country, value);
        }

        private bool _isFirstTransfer;

        public bool IsFirstTransfer
        {
            get => _isFirstTransfer;
            private set => Set(ref _isFirstTransfer, value);
        }

        private bool _isSendingMoney;

        /// <summary>
        /// Guards against a second send while navigation is in progress, both in the command bodies
        /// and in DefaultCanExecuteAsync.
        /// </summary>
        public bool IsSendingMoney
        {
            get => _isSendingMoney;
            private set => Set(ref _isSendingMoney, value);
        }

        public MoneyTransferCardStatus CardStatus { get; set; }

#endregion Properties

#region Commands

        public IAsyncCommand SendMoneyAsyncCommand { get; }

        public IAsyncCommand ChangeCountryAsyncCommand { get; }
        public IAsyncCommand<string> UpdateRateAsyncCommand { get; }
        public IAsyncCommand<decimal> UpdateSendAmountAsyncCommand { get; }

#endregion Commands

        public override string NavigationKey => "DashboardCardsMoneyTransfer";

        public MoneyTransferCardViewModel(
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

            SendMoneyAsyncCommand = Command.Async(ExecuteSendMoneyCommandAsync, DefaultCanExecuteAsync);
            ChangeCountryAsyncCommand = Command.Async(ExecuteChangeCountryCommandAsync, DefaultCanExecuteAsync);
            // These two commands are built without the default can-execute check, so they also run
            // while busy or sending.
            UpdateRateAsyncCommand = Command<string>.Async(ExecuteUpdateRateCommandAsync);
            UpdateSendAmountAsyncCommand = Command<decimal>.Async(ExecuteUpdateSendAmountCommandAsync);
        }

        public Task OnModalResultAsync()
        {
            var resultCountry = NavigationService.GetParameter<Corridor>("SelectedCountry");

            string selectedCountryCode = resultCountry?.Code2;

            // Only a non-blank code that differs (ignoring case) from the current corridor
            // triggers a refresh; picking the same country again changes nothing.
            if (!string.IsNullOrWhiteSpace(selectedCountryCode) &&
                !(_country?.Code2 ?? string.Empty).EqualsCI(selectedCountryCode))
            {
                // Written to the backing field so that Country is raised only once, at the end,
                // after the flags and the rate are updated.
                _country = resultCountry;

                // Both flags are reset first because the loop below can only set them, so the
                // previous corridor's methods would otherwise carry over.
                IsBankTransferCountry = IsCashPickupCountry = false;

                if (_country.MoneyTransferMethods != null)
                {
                    foreach (var method in _country?.MoneyTransferMethods)
                    {
                        if (method.MoneyTransferMethodType.EqualsCI(MONEY_TRANSFER_METHOD_BANKTRANSFER))
                        {
                            IsBankTransferCountry = true;
                        }
                        else if (method.MoneyTransferMethodType.EqualsCI(MONEY_TRANSFER_METHOD_CASHPICKUP))
                        {
                            IsCashPickupCountry = true;
                        }
                    }
                }

                UpdateTransferType();

                // Clearing the previous corridor's rate means a corridor with an empty method list
                // shows zero rather than the old rate.
                _fxRate = default;
                UpdateCurrentRate();

                RaisePropertyChanged(nameof(Country));
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The profile must load before the corridor, because the corridor lookup matches the
        /// profile's nationality, and the corridor must exist before its rates are read. Any
        /// failure goes to the error handler instead of escaping startup.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                _sendAmount = 25;
                await InitUserProfileAsync(cancellationToken);
                await InitCountryAsync(cancellationToken);
                await LoadRatesAsync(cancellationToken);
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
        }

        public override async Task<bool> DefaultCanExecuteAsync()
        {
            // Both conditions are also checked again inside the command bodies, which return early
            // when busy or sending.
            return !IsSendingMoney && !IsBusy;
        }

        /// <summary>
        /// The profile is read from the cache once per instance, and later calls return at once, so
        /// IsFirstTransfer is fixed after the first load. A null profile counts as having no
        /// previous transfers.
        /// </summary>
        private async Task InitUserProfileAsync(CancellationToken cancellationToken)
        {
            if (_userProfile is not null)
            {
                return;
            }

            _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            bool hasTransferred = _userProfile?.HasMoneyTransferTransactions ?? false;
            IsFirstTransfer = !hasTransferred;
        }

        private async Task ExecuteChangeCountryCommandAsync()
        {
            if (IsBusy || IsSendingMoney)
            {
                return;
            }

            // These parameters tell the selection screen where to dismiss to, which kind of
            // transfer to list and which screen opened it. The chosen corridor is read back in
            // OnModalResultAsync under the SelectedCountry key.
            NavigationService.AddParameter("SelectCountryDismissModalDestination", "Dashboard");
            NavigationServiceParameters.SelectCountryTransferType = SEND_MONEY_METHOD;

            NavigationServiceParameters.CountrySelectionOrigin = NavigationKey;
            await NavigateToAsync("MoneyTransferCountrySelection", NavigationLink.Modal);
        }

        private async Task ExecuteUpdateRateCommandAsync(string transferType)
        {
            // Blank types are ignored. When a corridor is loaded, only the local rate is
            // recomputed; otherwise the full load runs through the task manager to obtain a
            // cancellation token.
            if (string.IsNullOrWhiteSpace(transferType))
            {
                return;
            }

            TransferType = transferType;

            if (Country == null)
            {
                await TaskManager.ExecuteWithCancellationToken(LoadRatesAsync);
                return;
            }

            UpdateCurrentRate();
        }

        private async Task ExecuteSendMoneyCommandAsync()
        {
            string errorMessage = string.Empty;

            try
            {
                if (IsBusy || IsSendingMoney)
                {
                    return;
                }

                // Set before any navigation so that the guard above and DefaultCanExecuteAsync
                // block a second tap until the finally block clears the flag.
                IsSendingMoney = true;

                // Earlier money transfer parameters are cleared before the new method, corridor
                // and destination are written.
                NavigationHelpersCore.ClearMoneyTransferNavigationParameters(NavigationService);

                NavigationServiceParameters.MoneyTransfer.Method = TransferType;

                // Storing the corridor under this key also makes InitCountryAsync pick it up on a
                // later load.
                NavigationService.AddParameter("SelectedCountry", Country);
                NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.International;

                // When stories are enabled or the user qualifies for the gold incentive, the flow
                // starts through the /moneytransfer deep link instead of direct navigation, with
                // an error shown if the link cannot be handled.
                if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled || MoneyTransferHelpers.GetGoldIncentiveEligibility())
                {
                    await _deepLinkingService?.HandleDeepLinkAsync("/moneytransfer", cancellationToken: CancellationToken.None, deepLinkFallbackBehaviour: new DeepLinkFallbackBehaviour { ShowError = true, NavigateTo = string.Empty });
                    return;
                }

                // Without the deep link, the main transfer screen opens as a new root on its
                // beneficiaries tab.
                NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
                await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
            }
            catch (Exception e)
            {
                // The message is kept so that the continue event reports a fail status.
                errorMessage = e.Message;
                await EventTracker?.ErrorAsync(e);
            }
            finally
            {
                // The finally block also runs after the early busy return, so a continue event is
                // logged then too, with status success because no error message was set.
                IsSendingMoney = false;

                LogContinueEvent(errorMessage);
            }
        }

        private Task ExecuteUpdateSendAmountCommandAsync(decimal sendAmount)
        {
            // Only stores the amount; nothing is recalculated from it.
            _sendAmount = sendAmount;

            return Task.CompletedTask;
        }

#region Utils

        /// <summary>
        /// With both methods offered, an existing type is kept and a blank one becomes
        /// BANKTRANSFER; with one method, the type is forced to that method; with neither,
        /// TransferType is left unchanged. For example, a corridor with only CASHPICKUP turns a
        /// previous BANKTRANSFER into CASHPICKUP.
        /// </summary>
        private void UpdateTransferType()
        {
            if (IsBankTransferCountry && IsCashPickupCountry)
            {
                if (string.IsNullOrWhiteSpace(TransferType))
                {
                    TransferType = MONEY_TRANSFER_METHOD_BANKTRANSFER;
                }
            }
            else
            {
                if (IsBankTransferCountry)
                {
                    TransferType = MONEY_TRANSFER_METHOD_BANKTRANSFER;
                }
                else if (IsCashPickupCountry)
                {
                    TransferType = MONEY_TRANSFER_METHOD_CASHPICKUP;
                }
            }
        }

        private void LogContinueEvent(string errorMessage)
        {
            // Both events are built from the same state, and missing values are logged as empty
            // strings. The second event adds the screen name, the error message and a status that
            // is fail when the message is non-blank and success otherwise.
            var firstEventParams = new Dictionary<string, string>
            {
                { "Country Selected", Country?.Name ?? string.Empty },
                { "Amount Entered", _sendAmount.ToString() },
                { "Transfer Type", TransferType ?? string.Empty },
                { "RMT Profile Status", _userProfile?.RmtProfileStatus ?? string.Empty }
            };
            EventTracker?.Log("v2_transfer_send_now_dboard", firstEventParams);

            string status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";

            var secondEventParams = new Dictionary<string, string>
            {
                ["ScreenName"] = NavigationKey,
                ["Country Selected"] = Country?.Name ?? string.Empty,
                ["Amount Entered"] = _sendAmount.ToString(),
                ["Transfer Type"] = TransferType ?? string.Empty,
                ["RMT Profile Status"] = _userProfile?.RmtProfileStatus ?? string.Empty,
                ["Error Message"] = errorMessage ?? string.Empty,
                ["Status"] = status ?? string.Empty
            };
            EventTracker?.Log("v3_mt_continue_button_submit", secondEventParams);
        }

        /// <summary>
        /// Gets the rate of 1 unit of currency in the destination country against the home country.
        /// </summary>
        private async Task LoadRatesAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                // This loop only ever sets the flags to true, so they add to whatever an earlier
                // load or the modal result handler already set.
                if (Country != null && Country.MoneyTransferMethods != null)
                {
                    foreach (MoneyTransferCorridorMethod method in Country?.MoneyTransferMethods)
                    {
                        if (method.MoneyTransferMethodType.EqualsCI(MONEY_TRANSFER_METHOD_BANKTRANSFER))
                        {
                            IsBankTransferCountry = true;
                        }
                        else if (method.MoneyTransferMethodType.EqualsCI(MONEY_TRANSFER_METHOD_CASHPICKUP))
                        {
                            IsCashPickupCountry = true;
                        }
                    }
                }

                if (Country != null && !IsRateExpired()) // Rate is not expired , hence no api calls are being fired
                {
                    UpdateTransferType();
                    UpdateCurrentRate();
                    return;
                }

                // Reached when there is no corridor yet or the rate has expired. The profile step
                // does nothing once the profile is cached, and the corridor is fetched again
                // unless the SelectedCountry parameter supplies it.
                await InitUserProfileAsync(cancellationToken);
                await InitCountryAsync(cancellationToken);
                
                UpdateTransferType();

                UpdateCurrentRate();
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
                // Raised in the finally block so bindings refresh even when the load fails, since
                // InitCountryAsync writes the backing field without notification.
                RaisePropertyChanged(nameof(Country));
            }
        }

        /// <summary>
        /// The rate of the method matching the transfer type wins; without a match, the rate of
        /// whichever comes last in the list wins. A null entry stops the loop and keeps the rates
        /// already set.
        /// </summary>
        private void UpdateCurrentRate()
        {
            if (Country == null || Country?.MoneyTransferMethods.Any() == false)
            {
                return;
            }

            foreach (MoneyTransferCorridorMethod method in Country?.MoneyTransferMethods)
            {
                if (method == null)
                {
                    return;
                }
                
                // Example: with methods BANKTRANSFER at 80 and then CASHPICKUP at 79, and
                // TransferType CASHPICKUP, the first pass sets 80 and the second matches and sets
                // 79.
                if (method.MoneyTransferMethodType.EqualsCI(TransferType))
                {
                    FxRate = method.Rate;
                    return;
                }

                if (method.MoneyTransferMethodType.EqualsCI(MONEY_TRANSFER_METHOD_BANKTRANSFER))
                {
                    FxRate = method.Rate;   
                }
                else if (method.MoneyTransferMethodType.EqualsCI(MONEY_TRANSFER_METHOD_CASHPICKUP))
                {
                    FxRate = method.Rate;
                }
            }
        }

        private bool IsRateExpired()
        {
            // The expiry of the last bank or cash pickup method in the list is used. A missing
            // expiry date, or no such method, leaves DateTime.MinValue, which always counts as
            // expired and forces a reload.
            DateTime rateExpiryDate = DateTime.MinValue;

            if (Country?.MoneyTransferMethods.Any() == true)
            {
                foreach (MoneyTransferCorridorMethod method in Country?.MoneyTransferMethods)
                {
                    if (method.MoneyTransferMethodType.EqualsCI(MONEY_TRANSFER_METHOD_BANKTRANSFER))
                    {
                        rateExpiryDate = method.RateExpiryDate ?? DateTime.MinValue;
                    }
                    else if (method.MoneyTransferMethodType.EqualsCI(MONEY_TRANSFER_METHOD_CASHPICKUP))
                    {
                        rateExpiryDate = method.RateExpiryDate ?? DateTime.MinValue;
                    }
                }
            }

            return rateExpiryDate < DateTime.UtcNow;
        }

        /// <summary>
        /// Picks the corridor in priority order: first the SelectedCountry navigation parameter,
        /// then the first corridor whose three-letter code matches the profile nationality
        /// (ignoring case), then the fixed fallback below.
        /// </summary>
        private async Task InitCountryAsync(CancellationToken cancellationToken)
        {
            try
            {
                _country = NavigationService.GetParameter<Corridor>("SelectedCountry");

                if (_country != null)
                {
                    // This means user came back from Select Country screen
                    return;
                }

                IReadOnlyList<Corridor> countries = await _moneyTransferService.GetMoneyTransferCorridorsAsync(cancellationToken);

                if (countries.Any())
                {
                    foreach (Corridor countryInfo in countries)
                    {
                        if (_country == null && countryInfo.Code3.EqualsCI(_userProfile?.Nationality))
                        {
                            _country = countryInfo; // Set country based on NATIONALITY
                            break;
                        }
                    }
                }

                // First throws when no corridor has the fallback codes, including when the list is
                // empty; the catch passes that to the error handler and leaves _country null.
                if (_country == null)
                {
                    // If country is NULL then set it as India
                    _country = countries.First(c => c.Code2 == "IN" || c.Code3 == "IND");
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
        }

#endregion Utils
    }
}
