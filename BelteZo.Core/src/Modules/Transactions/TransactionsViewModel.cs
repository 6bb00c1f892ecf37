/*
 * Backs the card transactions screen: on start it resets paging, loads the card balance and then
 * the first page of transactions, and each load-more request appends the next page to the same
 * list. After each append the whole list is scanned again so the first entry of each
 * month-and-year run is flagged, which lets the view group entries by month. Balance failures
 * clear the balance and are only tracked, while transaction failures go to the error handler. The
 * payslips command checks the corporate HR subscription first and then picks one of two navigation
 * targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Services.HR;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules.Transactions
{
    public class TransactionsViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IHRService _payslipsService;
        /// <summary>
        /// Month and year of the last group seen by CheckFirstTransactionInMonth; (0, 0) means no
        /// group yet, and no real date matches it because months and years start at 1.
        /// </summary>
        private (int Month, int Year) _currentTransactionMonthAndYear;
        /// <summary>
        /// Written only by GetHRSubscriptionUserStatus; a failed check leaves it unchanged, so it
        /// is false until a check succeeds.
        /// </summary>
        private bool _isUserSubscribed;
        private CardBalanceDetails _cardBalance;
        private List<CardTransaction> _transactions;
        public CardBalanceDetails CardBalance { get => _cardBalance; private set => Set(ref _cardBalance, value); }
        public List<CardTransaction> Transactions { get => _transactions; private set => Set(ref _transactions, value); }
        public override string NavigationKey { get; } = "Transactions";

        protected override string GetTitle() => LocalizationHelpers.GetString("All_Transactions");

        public IAsyncCommand StatementsAsyncCommand { get; }
        public IAsyncCommand LoadMoreAsyncCommand { get; }
        public IAsyncCommand PayslipsAsyncCommand { get; }
        /// <summary>
        /// Next page number to request; pages start at 1, and the counter is set back to 1 on start
        /// and on cleanup.
        /// </summary>
        private int _transactionsPage = 1;

        public TransactionsViewModel(
            IUsersService usersService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IHRService payslipsService)
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _payslipsService = payslipsService;

            StatementsAsyncCommand = Command.Async(ExecuteNavigateToStatements);
            // Load-more is the only command given a can-execute check, DefaultCanExecuteAsync.
            LoadMoreAsyncCommand = Command.Async(ExecuteLoadMoreTransactions, DefaultCanExecuteAsync);
            PayslipsAsyncCommand = Command.Async(ExecuteNavigateToAllPayslips);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            _transactionsPage = 1;
            // The balance is awaited before the transactions, so the two loads run one after the
            // other.
            await GetBalanceAsync(cancellationToken);
            await GetTransactionsAsync(cancellationToken);
        }

        public override void Cleanup()
        {
            // The backing fields are cleared directly, so no property-change notification is
            // raised for them here.
            _cardBalance = default;
            _transactions = default;
            _transactionsPage = 1;

            base.Cleanup();
        }

        private void CheckFirstTransactionInMonth()
        {
            // Example: dates 3 May, 1 May and 28 Apr flag the 3 May and 28 Apr entries; rescanning
            // the whole list after every append keeps the flags right across page boundaries.
            _currentTransactionMonthAndYear = (0, 0);
            if (!EnumerableHelpers.Any(Transactions))
                return;

            foreach (CardTransaction t in Transactions)
            {
                int month = t.Date.Month;
                int year = t.Date.Year;
                // A change in either month or year starts a new group, so January 2023 followed by
                // January 2024 counts as two groups.
                if (_currentTransactionMonthAndYear.Month != month || _currentTransactionMonthAndYear.Year != year)
                {
                    t.IsFirstInMonth = true;
                    _currentTransactionMonthAndYear = (month, year);
                }
            }
        }

        private async Task GetBalanceAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                CardBalance = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);
            }
            catch (Exception e)
            {
                // The balance is cleared rather than left stale, and the error goes only to the
                // event tracker, not to the error handler.
                CardBalance = null;
                await EventTracker?.ErrorAsync(e);
            }
            finally
            {
                DecrementBusyCounter();
                // Raised on every outcome, success or failure, so the view refreshes even after a
                // failed load.
                RaisePropertyChanged(nameof(CardBalance));
            }
        }

        private async Task GetTransactionsAsync(CancellationToken cancellationToken)
        {
            IReadOnlyList<CardTransaction> batch = default;
            try
            {
                IncrementBusyCounter();
                // The page counter advances only after the call succeeds, so a failed page is
                // requested again; a page that comes back empty is not, and the next load asks
                // for the following page.
                batch = await _usersService.GetCardTransactionsAsync(_transactionsPage, cancellationToken);
                _transactionsPage++;
                if (EnumerableHelpers.Any(batch))
                {
                    // The list is created on the first non-empty page, so Transactions stays null
                    // until then.
                    _transactions ??= new List<CardTransaction>();
                    // Appending changes the existing list instead of assigning a new one, so the
                    // property setter never fires; the finally block raises the notification
                    // instead.
                    _transactions.AddRange(batch);
                    CheckFirstTransactionInMonth();
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                // batch is still default when the service call threw, so a notification goes out
                // only after a non-empty page arrives.
                if (EnumerableHelpers.Any(batch))
                {
                    RaisePropertyChanged(nameof(Transactions));
                }

                DecrementBusyCounter();
            }
        }

        private async Task ExecuteNavigateToStatements()
        {
            await NavigateToAsync("Statements");
        }

        private async Task ExecuteLoadMoreTransactions()
        {
            // The task manager supplies the cancellation token that GetTransactionsAsync takes.
            await TaskManager.ExecuteWithCancellationToken(GetTransactionsAsync);
        }

        private async Task ExecuteNavigateToAllPayslips()
        {
            EventTracker?.Log("hr_payslips_getpayslips_transactions");
            // Awaited to the end so that _isUserSubscribed is up to date before it is read below.
            await TaskManager.ExecuteWithCancellationToken(GetHRSubscriptionUserStatus);
            // If the check failed, the value from the last successful check, or false, decides the
            // route.
            if (_isUserSubscribed)
            {
                await NavigateToAsync("AllPayslips");
            }
            else
            {
                await NavigateToAsync("PayslipsNotSubscribed");
            }
        }

        private async Task GetHRSubscriptionUserStatus(CancellationToken cancellationToken)
        {
            try
            {
                _isUserSubscribed = await _payslipsService.GetIsCorporateSubscribedAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                // The error is handled in its own task-manager call rather than with the token
                // this method received.
                await TaskManager.ExecuteWithCancellationToken(ct => ErrorHandler.HandleErrorAsync(ex, ct));
            }
        }
    }
}
