/*
 * Loads the bill payment history ten records per page and turns each record into a cell view
 * model, flagging the first payment of each calendar month so the list can be grouped by month.
 * StartAsync resets all paging state and loads page 1. LoadMoreAsyncCommand fetches each later
 * page through the same LoadHistoryAsync path, which appends the cells to the accumulated history
 * and advances PageNumber. The other two commands set navigation parameters and then open either a
 * payment's detail page or country selection to start a new bill payment.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Models;
using BelteZo.Models.BillPayments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using static BelteZo.Localization.LocalizationHelpers;
using NavigationServiceParameters = BelteZo.Models.NavigationServiceParameters;

namespace BelteZo.Core.Modules.BillPayments
{
    public class BillPaymentsHistoryViewModel : ViewModelBase
    {
        private readonly IBillPaymentsService _billPaymentsService;
        /// <summary>
        /// Month and year of the last cell given a month header. It persists across pages, so a
        /// month that continues from one page into the next is not flagged twice.
        /// </summary>
        private (int month, int year) _currentMonthAndYear;
        /// <summary>
        /// Raw item count of the last page fetched, nulls included. A count below the page size of
        /// 10 is treated as the end of the history.
        /// </summary>
        private int _lastBatchCount;
        private List<BillPaymentCellViewModel> _fullHistory;
        private List<BillPaymentCellViewModel> _batch;
        private bool _isLoadingMore;

        public IAsyncCommand<BillPaymentCellViewModel> BillPaymentDetailsAsyncCommand;
        public IAsyncCommand LoadMoreAsyncCommand;
        public IAsyncCommand PayBillNowAsyncCommand;

        public List<BillPaymentCellViewModel> Batch
        {
            get { return _batch; }
            private set { Set(ref _batch, value); }
        }

        public bool IsLoadingMore
        {
            get { return _isLoadingMore; }

            private set { Set(ref _isLoadingMore, value); }
        }
        public int PageNumber { get; private set; }

        /// <summary>
        /// Number of cells accumulated before the current load began, which marks where the newly
        /// loaded batch starts.
        /// </summary>
        public int PreviousHistoryCount { get; private set; }
        public override string NavigationKey { get; } = "BillPaymentsStatus";

        public BillPaymentsHistoryViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IBillPaymentsService billPaymentsService)
            : base(taskManagerFactory, navigationService)
        {
            _billPaymentsService = billPaymentsService;

            BillPaymentDetailsAsyncCommand = Command<BillPaymentCellViewModel>.Async(ExecuteViewPaymentDetailsCommandAsync);
            LoadMoreAsyncCommand = Command.Async(ExecuteLoadMoreCommandAsync);
            PayBillNowAsyncCommand = Command.Async(ExecutePayBillNowCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // The (0, 0) sentinel matches no real payment date, so the first loaded item always
            // starts a month group.
            _currentMonthAndYear = (0, 0);
            _lastBatchCount = 0;
            _batch = null;
            _fullHistory = null;
            _isLoadingMore = false;
            PageNumber = 1;

            await LoadHistoryAsync(cancellationToken);
        }
        
        private Task ExecuteLoadMoreCommandAsync()
        {
            // The task manager supplies the cancellation token that LoadHistoryAsync needs.
            return TaskManager.ExecuteWithCancellationToken(LoadHistoryAsync);
        }

        private async Task LoadHistoryAsync(CancellationToken cancellationToken)
        {
            try
            {
                // The backing field is written directly so that no change notification fires until
                // the finally block has the batch filled.
                _batch = new List<BillPaymentCellViewModel>();
                PreviousHistoryCount = _fullHistory?.Count ?? 0;
                // The first page shows the general busy indicator, while later pages use
                // IsLoadingMore so the existing list stays visible.
                if (PageNumber == 1)
                {
                    IncrementBusyCounter();
                }
                else
                {
                    IsLoadingMore = true;
                }

                // A short previous page means there is no more data. Returning here still runs the
                // finally block, which advances PageNumber.
                if (PageNumber > 1 && _lastBatchCount < 10)
                {
                    return;
                }

                var request = new BillPaymentsTransactionRequest
                {
                    PageNumber = PageNumber,
                    PageSize = 10
                };

                var history = await _billPaymentsService.GetBillPaymentTransactionsAsync(request, cancellationToken);
                _lastBatchCount = history?.Count ?? 0;

                if (EnumerableHelpers.Any(history))
                {
                    foreach (var item in history)
                    {
                        if (item == null)
                        {
                            continue;
                        }

                        var transferDateTime = item.PaymentDate;
                        var month = transferDateTime.Month;
                        var year = transferDateTime.Year;

                        var cellViewModel = new BillPaymentCellViewModel();
                        await cellViewModel.SetDataAsync(item, cancellationToken);

                        // Example: payments dated 12 May, 3 May and 28 April produce flags true,
                        // false and true, because only a change in month or year sets the flag.
                        if (year != _currentMonthAndYear.year || month != _currentMonthAndYear.month)
                        {
                            cellViewModel.IsFirstPaymentInMonth = true;
                            _currentMonthAndYear = (month, year);
                        }

                        _batch.Add(cellViewModel);
                    }
                }

                if (PageNumber == 1)
                {
                    // Records on the user profile whether the first page returned any items, as
                    // "True" or "False".
                    await EventTracker.UpdateUserProfileAsync("HasBillPaymentsTransactions", (_lastBatchCount > 0).ToString());
                }

            }
            catch (Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
            finally
            {
                    // Page 1 always notifies, even when empty, so an empty history is displayed. A
                    // later page notifies only when it fetched items.
                    if (PageNumber == 1 || _lastBatchCount > 0)
                    {
                        RaisePropertyChanged(nameof(Batch));
                    }

                    if (PageNumber == 1)
                    {
                        DecrementBusyCounter();
                    }
                    else
                    {
                        IsLoadingMore = false;
                    }
                    // Only non-empty batches are appended, so _fullHistory stays null until some
                    // page returns data.
                    if (_lastBatchCount > 0)
                    {
                        if (_fullHistory == null)
                        {
                            _fullHistory = new List<BillPaymentCellViewModel>();
                        }
                        _fullHistory.AddRange(_batch);
                    }
                    // Runs even after an exception, so a failed page is skipped rather than
                    // retried on the next load-more.
                    PageNumber++;
            }
        }

        private async Task ExecuteViewPaymentDetailsCommandAsync(BillPaymentCellViewModel payment)
        {
            try
            {
                IncrementBusyCounter();

                // Clears parameters left over from other flows so the detail page reads only this
                // payment's transaction id.
                NavigationServiceParameters.NolRechargePaymentId = string.Empty;
                NavigationService.DeleteParameter("BillPaymentsDetail_NavigationSource");
                NavigationService.AddParameter("BillPayments_PaymentId", payment?.Data?.TransactionId);
                await NavigateToAsync("PaymentDetail", NavigationLink.Simple);
            }
            catch (Exception e)
            {
                await EventTracker.ErrorAsync(e);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task ExecutePayBillNowCommandAsync()
        {
            // These static parameters tell country selection where it was opened from and which
            // transfer type to start. The added parameter names the page to go to when its modal
            // is dismissed.
            NavigationServiceParameters.CountrySelectionOrigin = NavigationKey;
            NavigationServiceParameters.SelectCountryTransferType = "BillPayment";
            NavigationService.AddParameter("SelectCountryDismissModalDestination", "BillPaymentsMain");
            await NavigateToAsync("CountrySelection", NavigationLink.Simple);
        }
    }
}
