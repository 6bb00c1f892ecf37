/*
 * Shows a paged list of NOL recharge transactions, fetched ten at a time from the bill payments
 * service and wrapped in cell view models. StartAsync resets the paging state and loads page 1.
 * LoadMoreAsyncCommand loads each following page through the same LoadHistoryAsync. Batch exposes
 * only the newest page, while _fullHistory accumulates every non-empty page. The other two
 * commands navigate to a payment's detail screen or to the recharge start screen.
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
using BelteZo.Core.Services.BillPayments;
using BelteZo.Models;
using BelteZo.Models.BillPayments;

namespace BelteZo.Core.Modules.NOL
{
    public class NolRechargeHistoryViewModel : ViewModelBase
    {
        private readonly IBillPaymentsService _billPaymentsService;

        /// <summary>
        /// Month and year of the last cell processed. It is kept across pages so that a month
        /// spanning two pages gets only one first-in-month flag.
        /// </summary>
        private (int, int) _currentMonthAndYear;
        /// <summary>
        /// Size of the most recently fetched page. A value under 10 after page 1 marks the history
        /// as exhausted.
        /// </summary>
        private int _lastBatchCount;

        private List<NolRechargeCellViewModel> _fullHistory;

        /// <summary>
        /// Holds only the page loaded by the latest call, not the accumulated list.
        /// </summary>
        private List<NolRechargeCellViewModel> _batch;

        public List<NolRechargeCellViewModel> Batch
        {
            get => _batch;
            private set => Set(ref _batch, value, false);
        }

        public IAsyncCommand<NolRechargeCellViewModel> BillPaymentDetailsAsyncCommand;

        public IAsyncCommand LoadMoreAsyncCommand;
        public IAsyncCommand PayBillNowAsyncCommand;

        public bool IsLoadingMore
        {
            get => _isLoadingMore;
            private set => Set(ref _isLoadingMore, value, false);
        }

        private bool _isLoadingMore;

        public int PageNumber { get; private set; }
        /// <summary>
        /// Count of accumulated cells before the current load, so the view can tell where the new
        /// page starts.
        /// </summary>
        public int PreviousHistoryCount { get; private set; }

        public override string NavigationKey => "NolRechargeStatus";

        public NolRechargeHistoryViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IBillPaymentsService billPaymentsService)
            : base(taskManagerFactory, navigationService)
        {
            _billPaymentsService = billPaymentsService;

            BillPaymentDetailsAsyncCommand = Command<NolRechargeCellViewModel>.Async(ExecuteViewPaymentDetailsCommandAsync);
            LoadMoreAsyncCommand = Command.Async(ExecuteLoadMoreCommandAsync);
            PayBillNowAsyncCommand = Command.Async(ExecutePayBillNowCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // Fields are reset directly rather than through properties, so no change notifications
            // fire before the first load raises Batch.
            _currentMonthAndYear = (0, 0);
            _lastBatchCount = 0;
            _batch = null;
            _fullHistory = null;
            _isLoadingMore = false;
            PageNumber = 1;
            EventTracker?.Log("nol_status_screen_open");
            await LoadHistoryAsync(cancellationToken);
        }

        private Task ExecuteLoadMoreCommandAsync()
        {
            return TaskManager.ExecuteWithCancellationToken(LoadHistoryAsync);
        }

        private async Task LoadHistoryAsync(CancellationToken cancellationToken)
        {
            _batch = new List<NolRechargeCellViewModel>();

            try
            {
                PreviousHistoryCount = _fullHistory?.Count ?? 0;

                // Page 1 shows the full busy indicator, and later pages use IsLoadingMore instead.
                // The finally block undoes whichever one was set.
                if (PageNumber == 1)
                {
                    IncrementBusyCounter();
                }
                else
                {
                    IsLoadingMore = true;
                }

                // A previous page shorter than the page size means there is no more data, so no
                // request is made. The finally block still runs and advances PageNumber.
                if (PageNumber > 1 && _lastBatchCount < 10)
                {
                    return;
                }

                var request = new BillPaymentsTransactionRequest
                {
                    PageNumber = PageNumber,
                    PageSize = 10
                };

                var batch = await _billPaymentsService.GetNolRechargeTransactionsAsync(request, cancellationToken);

                _lastBatchCount = batch?.Count ?? 0;

                if (batch.Any())
                {
                    foreach (var payment in batch)
                    {
                        if (payment is null)
                        {
                            continue;
                        }

                        var month = payment.PaymentDate.Month;
                        var year = payment.PaymentDate.Year;

                        var cellViewModel = new NolRechargeCellViewModel();
                        await cellViewModel.SetDataAsync(payment, cancellationToken);

                        // Flags the first cell of each new month, for example a March payment
                        // following a February one. A second March payment of the same year is not
                        // flagged.
                        if (year != _currentMonthAndYear.Item2 || month != _currentMonthAndYear.Item1)
                        {
                            cellViewModel.IsFirstPaymentInMonth = true;
                            _currentMonthAndYear = (month, year);
                        }

                        _batch.Add(cellViewModel);
                    }
                }

                // Only the first page decides the profile attribute saying whether the user has
                // any transactions.
                if (PageNumber == 1)
                {
                    await EventTracker.UpdateUserProfileAsync("HasBillPaymentsTransactions",
                        (_lastBatchCount > 0).ToString());
                }
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // A later page that returned nothing does not notify the view, so the shown list
                // stays as it is.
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

                // Each non-empty page is appended here, and the next load reads this total into
                // PreviousHistoryCount.
                if (_lastBatchCount > 0)
                {
                    if (_fullHistory == null)
                    {
                        _fullHistory = new List<NolRechargeCellViewModel>();
                    }

                    _fullHistory.AddRange(_batch);
                }

                // Advances even after an error or an early return, so each call moves on to the
                // next page.
                PageNumber++;
            }
        }

        private async Task ExecuteViewPaymentDetailsCommandAsync(NolRechargeCellViewModel payment)
        {
            try
            {
                IncrementBusyCounter();
                // Removes any bill payments id before setting the NOL recharge id for the detail
                // screen. A null cell or null data gives a null id.
                NavigationService.DeleteParameter("BillPayments_PaymentId");
                NavigationServiceParameters.NolRechargePaymentId = payment?.Data?.TransactionId;
                await NavigateToAsync("PaymentDetail", NavigationLink.Simple);

            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task ExecutePayBillNowCommandAsync()
        {
            await NavigateToAsync("NolRechargeMain", NavigationLink.Simple);
        }
    }
}
