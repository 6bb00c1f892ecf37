/*
 * Lists money transfer history in pages of ten for the current destination, either international
 * or direct (C3ToC3). Each LoadHistoryAsync call builds cell view models for one page into Batch
 * and announces it so the view can append it. Loaded cells build up in _fullHistory, and
 * PageNumber advances. Cells that open a new month are flagged for a header, and the last month
 * seen is carried across pages. StartAsync resets all paging state, and reload reuses it. The
 * destination also picks the details and send-money screens.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewModels;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferHistoryViewModel : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IPlatformService _platformService;
        private readonly IUsersService _usersService;

        /// <summary>
        /// Plain public fields rather than properties. Each is assigned once in the constructor.
        /// </summary>
        public IAsyncCommand<MoneyTransferCellViewModel> ViewTransferDetailsAsyncCommand;
        public IAsyncCommand SendMoneyAsyncCommand;
        public IAsyncCommand LoadMoreAsyncCommand;
        public IAsyncCommand ReferralProgramAsyncCommand;

        public int PageNumber { get; private set; }

        public IAsyncCommand PlayVideoFullscreenAsyncCommand { get; }
        /// <summary>
        /// (month, year) of the last cell added. Starting at (0, 0) guarantees the first transfer
        /// loaded is always flagged as the first of its month.
        /// </summary>
        private (int, int) _currentMonthAndYear;
        private bool _isVideoPlaying;
        /// <summary>
        /// LoadHistoryAsync fills this backing field directly, bypassing the setter. The change is
        /// raised once, in its finally block.
        /// </summary>
        private List<MoneyTransferCellViewModel> _batch;
        /// <summary>
        /// Newly loaded History in this Page
        /// </summary>
        public List<MoneyTransferCellViewModel> Batch
        {
            get => _batch;
            private set => Set(ref _batch, value);
        }

        private bool _isLoadingMore;
        /// <summary>
        /// Indicates if inline spinner should be displayed for pages after first one
        /// </summary>
        public bool IsLoadingMore
        {
            get => _isLoadingMore;
            private set => Set(ref _isLoadingMore, value);
        }
        /// <summary>
        /// Count of the last page returned. A value below ten means no further pages are requested.
        /// </summary>
        private int _lastBatchCount;

        /// <summary>
        /// How many cells had been loaded before the current batch started.
        /// </summary>
        public int PreviousHistoryCount { get; private set; }

        /// <summary>
        /// Every cell loaded since the last start or reload. It stays null until a page returns
        /// items.
        /// </summary>
        private List<MoneyTransferCellViewModel> _fullHistory;

        public override string NavigationKey => "MoneyTransferHistory";

        public MoneyTransferHistoryViewModel(ITaskManagerFactory taskManagerFactory,
                                             INavigationService navigationService,
                                             IMoneyTransferService moneyTransferService,
                                             IPlatformService platformService,
                                             IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _platformService = platformService;
            _usersService = usersService;
            ViewTransferDetailsAsyncCommand = Command<MoneyTransferCellViewModel>.Async(ExecuteViewTransferDetailsCommandAsync);
            SendMoneyAsyncCommand = Command.Async(ExecuteSendMoneyCommandAsync);
            LoadMoreAsyncCommand = Command.Async(ExecuteLoadMoreCommandAsync);
            ReferralProgramAsyncCommand = Command.Async(ExecuteReferralProgramCommandAsync);
            PlayVideoFullscreenAsyncCommand = Command.Async(ExecutePlayVideoFullscreenCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var dict = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title") },
                { "Tab Title", LocalizationHelpers.GetString("TransferStatus") },

            };
            if (NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.C3ToC3)
            {
                dict.Add("Transfer Method", "DIRECTTRANSFER");
            }
            EventTracker?.Log("v3_mt_screen_load", dict);

            // Reset so a reload starts from page one, with a fresh month header and an empty
            // history.
            _currentMonthAndYear = (0, 0);
            _lastBatchCount = 0;
            _batch = null;
            _fullHistory = null;
            _isLoadingMore = false;

            this.PageNumber = 1;

            EventTracker?.Log("v2_transfer_status", null);

            await LoadHistoryAsync(cancellationToken);

        }

        protected override async Task ExecuteReloadAsync(CancellationToken cancellationToken)
        {
            // A reload requested while the first page is loading is ignored rather than queued.
            if (IsBusy)
                return;

            //ReloadAsync Inner Command (cooperative)
            //Just reload (and the PageNumber to initial value)
            await StartAsync(cancellationToken);
        }

        private async Task ExecuteReferralProgramCommandAsync()
        {
            EventTracker?.Log("transfer_status_referral");
            await NavigateToAsync("ReferralProgramInvite", NavigationLink.Simple);
        }

        private async Task ExecuteViewTransferDetailsCommandAsync(MoneyTransferCellViewModel transfer)
        {
            var dict = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title") },
                { "Tab Title", LocalizationHelpers.GetString("TransferStatus") },
                { "Source", transfer?.Data?.Id },
                { "Beneficiary Name", transfer?.Data?.BeneficiaryFullName }
            };
            EventTracker?.Log("v3_mt_list_item_selected", dict);

            // The transaction id is passed as a navigation parameter for the details screen. It is
            // added for any destination, but only international and C3ToC3 navigate.
            NavigationService.AddParameter("TransactionId", transfer?.Data?.Id);

            if (NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.International)
            {
                var innerDict = new Dictionary<string, string>
                {
                    { "Transfer Status", transfer?.Data?.Status ?? string.Empty }
                };
                EventTracker?.Log("v2_transfer_status_detail", innerDict);

                await NavigateToAsync("MoneyTransferDetails", NavigationLink.Simple);
            }
            else if (NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.C3ToC3)
            {
                await NavigateToAsync("DirectTransferDetails", NavigationLink.Simple);
            }
        }

        private async Task ExecuteSendMoneyCommandAsync()
        {
            // C3ToC3 goes to the direct transfer flow. Every other destination goes to the
            // international flow, reset as root.
            var navigateToCommand = NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.C3ToC3 ? "DirectTransferMain" : "MoneyTransferMain";
            await NavigateToAsync(navigateToCommand, NavigationLink.Root);

            var dict = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },                
                { "Screen Title", LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title") },
                { "Tab Title", LocalizationHelpers.GetString("TransferStatus") }
            };
            EventTracker?.Log("v3_mt_continue_button_submit", dict);
        }

        private async Task ExecutePlayVideoFullscreenCommandAsync()
        {
            // Guards against double taps starting two players at once; it is cleared even when
            // playing fails.
            if (_isVideoPlaying)
                return;

            // The flag is set before any await so a second tap during the lookups is already
            // rejected.
            _isVideoPlaying = true;
            try
            {
                var userProfile = await TaskManager.ExecuteWithCancellationToken(_usersService.GetUserProfileFromCacheAsync);

                // The country name comes from the transfer countries whose Code3 matches the
                // user's nationality. It is used only for the analytics event.
                var countryData = (await TaskManager.ExecuteWithCancellationToken(_moneyTransferService.GetMoneyTransferCountriesAsync))
                                         .First(c => c.Code3 == userProfile.Nationality)?.Name;
                EventTracker.Log("transfer_video", new Dictionary<string, string>{
                    { "Country", countryData }
                } );

                // The video URL comes from the cached user profile, not from this screen.
                await _platformService.PlayVideoFullScreenAsync(userProfile.MoneyTransferVideoURL);
            }
            finally
            {
                _isVideoPlaying = false;
            }
        }

        private Task ExecuteLoadMoreCommandAsync()
        {
            // Load more goes through the TaskManager for its cancellation token, and each call
            // fetches the next page number.
            return TaskManager.ExecuteWithCancellationToken(LoadHistoryAsync);
        }

        private async Task LoadHistoryAsync(CancellationToken cancellationToken)
        {
            // A new list is made for every page, so Batch holds only that page, never the whole
            // history.
            _batch = new List<MoneyTransferCellViewModel>();
            PreviousHistoryCount = _fullHistory?.Count ?? 0;

            try
            {
                // The first page shows the full busy indicator, and later pages show only the
                // inline spinner. When a later page is skipped because the previous one was short,
                // the finally block still runs and advances PageNumber. With pages of 10, 10 and
                // 4, the fourth request is never sent.
                if (this.PageNumber == 1)
                    IncrementBusyCounter();
                else
                    this.IsLoadingMore = true;

                //No need to keep loading when the last page was not full
                if (this.PageNumber > 1 && _lastBatchCount < 10)
                    return;

                var input = new MoneyTransferGetHistoryRequest
                {
                    PageNumber = this.PageNumber,
                    PageSize = 10
                };
                string transferMethod = null;
                // Only C3ToC3 filters by transfer method. Other destinations send no method.
                if (NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.C3ToC3)
                {
                    transferMethod = "DIRECTTRANSFER";
                }
                input.TransferMethod = transferMethod;
                var transactions = await _moneyTransferService.GetHistoryAsync(true, input, cancellationToken);
                _lastBatchCount = transactions?.Count ?? 0;

                // A null result has already set the count to 0 here, and Any() on null gives false,
                // so the page adds no items.
                if (transactions.Any())
                {
                    foreach (var transaction in transactions)
                    {
                        if (transaction == null)
                            continue;

                        // The month grouping uses DateSent. Two transfers in one month followed by
                        // one in the next flags the first and the third. A month that spans two
                        // pages gets only one header, because the tracker survives between pages.
                        var month = transaction.DateSent.Month;
                        var year = transaction.DateSent.Year;

                        var cellViewModel = new MoneyTransferCellViewModel();
                        await cellViewModel.SetDataAsync(transaction, cancellationToken);

                        if (year != _currentMonthAndYear.Item2 || month != _currentMonthAndYear.Item1)
                        {
                            cellViewModel.IsFirstTransferInMonth = true;
                            _currentMonthAndYear = (month, year);
                        }
                        // EqualsCI takes a null, so a transfer with no method is simply not a cash
                        // pickup.
                        cellViewModel.IsCashPickup = transaction.TransferMethod.EqualsCI("CASHPICKUP");
                        _batch.Add(cellViewModel);
                    }
                }

                // Only the first page decides this profile attribute: "True" when it returned at
                // least one transaction.
                if (this.PageNumber == 1)
                {
                    //Used for reating App, so it's segmented for every single user and not based on subgroups or cohorts and so
                    await EventTracker.UpdateUserProfileAsync("HasMoneyTransferTransactions", (_lastBatchCount > 0).ToString());
                }
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                //This avoids to reset CollectionView's scroll position when we don't add new records to it
                if (this.PageNumber == 1 || _lastBatchCount > 0)
                    RaisePropertyChanged(nameof(Batch));

                // This must mirror the choice made at the start of the try block so the busy
                // counter stays balanced.
                if (this.PageNumber == 1)
                    DecrementBusyCounter();
                else
                    this.IsLoadingMore = false;

                // Empty pages are not added, so _fullHistory stays null until some page returns
                // items.
                if (_lastBatchCount > 0)
                {
                    if (_fullHistory == null)
                        _fullHistory = new List<MoneyTransferCellViewModel>();

                    _fullHistory.AddRange(_batch);
                }

                // The page number advances even after an error or a skipped request, so the next
                // load asks for the following page.
                this.PageNumber++;
            }
        }
    }
}
