/*
 * Backs a dashboard card that lists the user's repeat money transfers and starts a new transfer
 * from a chosen one. StartAsync loads the list from the transfer service, using the balance amount
 * from a card balance cached as a navigation parameter, or else fetched from the users service.
 * Tapping an item runs the command through the task manager, which supplies a cancellation token.
 * The handler then stores the country, beneficiary and fresh rates as navigation parameters,
 * checks the amount limit, and either shows stories or opens the summary screen. IsSendingMoney
 * blocks a second send while one runs, and each attempt past the opening guard logs a success or
 * fail event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ViewModels;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Base.Utilities;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ErrorManagement;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class RepeatTransfersViewModel : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IUsersService _usersService;

        private bool _isSendingMoney;

        /// <summary>
        /// Set to the tapped transfer's beneficiary during a send, and cleared on start and in
        /// Cleanup. The rate lookup in the send handler reads it, so it must be assigned before
        /// that lookup.
        /// </summary>
        public MoneyTransferBeneficiary SelectedBeneficiary { get; set; }
        /// <summary>
        /// The private setter raises no change notification, so StartAsync raises it itself once
        /// loading ends.
        /// </summary>
        public IReadOnlyList<RepeatTransfer> RepeatTransfers { get; private set; }

        /// <summary>
        /// Gets the repeat transfer async command.
        /// </summary>
        public IAsyncCommand<RepeatTransfer> RepeatTransferAsyncCommand { get; }

        public bool IsSendingMoney { get => _isSendingMoney; private set => Set(ref _isSendingMoney, value); }

        public override string NavigationKey => "DashboardCardsRepeatTransfers";

        public RepeatTransfersViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService,
            IMoneyTransferService moneyTransferService)
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _moneyTransferService = moneyTransferService;

            // The command wraps the one-argument overload, which routes through the task manager
            // to obtain a cancellation token.
            RepeatTransferAsyncCommand = Command<RepeatTransfer>.Async(ExecuteRepeatTransferCommandAsync);
        }

        /// <summary>
        /// Resets the backing field directly, so no change notification is raised for
        /// IsSendingMoney here.
        /// </summary>
        public override void Cleanup()
        {
            _isSendingMoney = false;
            SelectedBeneficiary = null;

            base.Cleanup();
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                IsSendingMoney = false;
                SelectedBeneficiary = null;

                // A balance cached under this key avoids a service call; the service is used only
                // when no cached value is found.
                var cardBalance = NavigationService.GetParameter<CardBalanceDetails>("RepeatTransferCardBalanceCache");

                if (cardBalance is null)
                {
                    cardBalance = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);
                }

                // If no balance is found either way, RepeatTransfers keeps whatever value it
                // already had.
                if (cardBalance is not null)
                {
                    var balanceAmount = cardBalance?.BalanceAmount ?? decimal.Zero;
                    RepeatTransfers = await _moneyTransferService.GetRepeatTransfersAsync(false, balanceAmount, cancellationToken);
                }
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // Raised in finally so the view refreshes even after a failed or skipped load.
                RaisePropertyChanged(nameof(RepeatTransfers));

                DecrementBusyCounter();
            }
        }

        private async Task ExecuteRepeatTransferCommandAsync(RepeatTransfer repeatTransfer)
        {
            await TaskManager.ExecuteWithCancellationToken(ct => ExecuteRepeatTransferCommandAsync(repeatTransfer, ct));
        }

        private async Task ExecuteRepeatTransferCommandAsync(RepeatTransfer repeatTransfer, CancellationToken cancellationToken)
        {
            // Incomplete transfers are ignored, and so is a tap while a send is running; these
            // returns skip the finally block, so nothing is logged.
            if (repeatTransfer is null || repeatTransfer.MoneyTransferBeneficiary is null || repeatTransfer.Country is null || IsSendingMoney) { return; }

            // Stays empty unless an exception is caught, and the finally block uses it to choose
            // the logged status.
            var errorMessage = string.Empty;

            try
            {
                IncrementBusyCounter();

                SelectedBeneficiary = repeatTransfer.MoneyTransferBeneficiary;

                IsSendingMoney = true;

                var repeatTransferParameters = new Dictionary<string, string>
                {
                    { "Amount Selected", repeatTransfer.SendAmount.ToString() },
                    { "Transfer Type", repeatTransfer.TransferType }
                };

                EventTracker?.Log("transfer_repeat_dashboard", repeatTransferParameters);

                NavigationService.AddParameter("SelectedCountry", repeatTransfer.Country);
                NavigationService.AddParameter("SelectedBeneficiary", repeatTransfer.MoneyTransferBeneficiary);
                // GetRatesAsync returns null when the currency is missing or the call fails, and
                // that null is still stored under this key.
                NavigationService.AddParameter("NewestRates", await GetRatesAsync(cancellationToken, repeatTransfer));

                // Builds a "Send" default from the transfer's amount and currency, which is handed
                // to the helper below together with the rate.
                var defaultResponse = new MoneyTransferSmartDefaultResponse
                {
                    Amount = new TransactionAmount
                    {
                        Amount = repeatTransfer.SendAmount,
                        Currency = repeatTransfer.SendCurrency
                    },
                    Type = "Send"
                };

                // The first transfer method whose type matches the beneficiary's method,
                // case-insensitively, supplies the rate. With no methods, or with methods but no
                // match (First then returns null), the rate is zero and the continue goes on.
                var rate = repeatTransfer.Country.MoneyTransferMethods?.First(x => x.MoneyTransferMethodType.EqualsCI(SelectedBeneficiary?.TransferMethod))?.Rate ?? decimal.Zero;

                MoneyTransferHelpers.UpdateBeneficiarySmartDefault(defaultResponse, rate);

                // Written through the type rather than an instance, so the value is held outside
                // this view model.
                BelteZo.Models.NavigationServiceParameters.MoneyTransfer.Method = repeatTransfer?.TransferType;
                
                // When the limit check fails, the handler returns without navigating, but the
                // finally block still logs the attempt with status success.
                if (!await MoneyTransferHelpers.AssertTransferAmountIsUnderMaxLimitAsync(repeatTransfer.SendAmount, repeatTransfer.Country, cancellationToken))
                {
                    return;
                }

                // If stories are shown, the summary navigation is skipped; this is also logged as
                // a success.
                var showStories = await MoneyTransferHelpers.LoadMTStoriesIfEligible("MoneyTransfer_Summary", true);
                if (showStories)
                {
                    return;
                }

                await MoneyTransferHelpers.NavigateToMoneyTransferSummaryScreenAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;

                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // Always cleared, so a failed send does not leave the card blocked.
                IsSendingMoney = false;

                DecrementBusyCounter();

                // For example, an exception with message "Timeout" gives status "fail", while any
                // path without an exception gives "success".
                var status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";
                var parameters = new Dictionary<string, string>
                {
                    { "ScreenName", NavigationKey },
                    { "Country Selected", repeatTransfer?.Country?.Name ?? string.Empty},
                    { "Amount Entered", repeatTransfer?.SendAmount.ToString() ?? string.Empty},
                    { "Transfer Type", repeatTransfer?.TransferType ?? string.Empty},
                    { "Error Message", errorMessage ?? string.Empty },
                    { "Status", status ?? string.Empty }
                };

                EventTracker?.Log("v3_mt_continue_button_submit", parameters);
            }
        }

        /// <summary>
        /// Adds its own busy-counter increment on top of the caller's, and the finally block
        /// balances it. It returns null for a null transfer, a blank country currency (after
        /// showing the generic error dialog), or an exception.
        /// </summary>
        private async Task<MoneyTransferRates> GetRatesAsync(CancellationToken cancellationToken, RepeatTransfer repeatTransfer)
        {
            try
            {
                IncrementBusyCounter();

                if (repeatTransfer is null)
                {
                    return null;
                }

                if (string.IsNullOrWhiteSpace(repeatTransfer.Country?.Currency))
                {
                    await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, showDialog: true);

                    return null;
                }

                var request = new MoneyTransferGetFxRatesRequest
                {
                    ToCurrency = repeatTransfer.Country?.Currency,
                    Amount = repeatTransfer.SendAmount,
                    TransferMethod = repeatTransfer.TransferType
                };

                return await _moneyTransferService.GetFxRatesAsync(request, cancellationToken);
            }
            catch (Exception ex)
            {
                // On failure, this removes any stored rate selection before reporting the error.
                NavigationService.DeleteParameter("MoneyTransferSelectRate");

                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);

                return null;
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
    }
}
