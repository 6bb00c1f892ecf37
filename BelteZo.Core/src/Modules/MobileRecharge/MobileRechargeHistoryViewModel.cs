/*
 * Shows the user's paged mobile recharge history, with links to transaction details, a new
 * recharge and auto-renewal bundle management. StartAsync resets the list and page counter and
 * loads the first page. Each load appends the returned transactions, refreshes two user-profile
 * flags from everything loaded so far, raises the History change and advances the page. The
 * auto-renewal command fetches bundle details. When any renewals exist it hands them to the next
 * screen through navigation parameters, and otherwise it shows a dialog. Load failures are logged,
 * not rethrown.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MobileRecharge;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.MobileRecharge
{
    using MobileRecharge = BelteZo.Models.Api.MobileRecharge;

    public class MobileRechargeHistoryViewModel : ViewModelBase
    {
        #region Members
        private readonly IMobileRechargeService _mobileRechargeService;
        /// <summary>
        /// Static, so every instance uses the dialog service given to the most recently constructed
        /// one.
        /// </summary>
        private static IDialogService _dialogService;

        private MobileRechargeAutoRenewalDeactivationDetails _autoRenewalDeactivationDetails;
        /// <summary>
        /// Number of the next page to request. StartAsync sets it to 1 and each completed load adds
        /// one.
        /// </summary>
        private int _transactionsPage;
        private List<MobileRecharge> _history;

        #endregion Members

        #region Properties
        /// <summary>
        /// LoadHistoryAsync changes the list in place, so it raises the History change itself
        /// because Set is not called for appends.
        /// </summary>
        public List<MobileRecharge> History
        {
            get => _history;
            private set => Set(ref _history, value);
        }
        public override string NavigationKey => "MobileRechargeHistory";

        public IAsyncCommand<MobileRecharge> ShowDetailsAsyncCommand { get; }
        public IAsyncCommand LoadMoreAsyncCommand { get; }
        public IAsyncCommand RechargeNowAsyncCommand { get; }
        public IAsyncCommand AutomaticRechargeBundleAsyncCommand { get; }

        #endregion Properties

        #region Constructors

        public MobileRechargeHistoryViewModel(ITaskManagerFactory taskManagerFactory,
                                              INavigationService navigationService,
                                              IMobileRechargeService mobileRechargeService,
                                              IDialogService dialogService)
            : base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _dialogService = dialogService;

            ShowDetailsAsyncCommand = Command<MobileRecharge>.Async(ExecuteShowDetailsAsyncCommand);
            LoadMoreAsyncCommand = Command.Async(ExecuteLoadMoreTransactionsAsyncCommand);
            RechargeNowAsyncCommand = Command.Async(ExecuteRechargeNowAsyncCommand);
            AutomaticRechargeBundleAsyncCommand = Command.Async(ExecuteAutomaticRechargeBundleCommandAsync);
        }

        #endregion Constructors

        #region ViewModelBase Members

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("v2_recharge_history_screen_open");
            // Each start uses a fresh list and page 1, so re-entering the screen reloads from the
            // first page instead of appending to the old list.
            _history = new List<MobileRecharge>();
            _transactionsPage = 1;
            _history.Clear();
            await LoadHistoryAsync(cancellationToken);
        }
        #endregion ViewModelBase Members

        #region Private Methods

        private async Task LoadHistoryAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                // Example: the first call requests page 1 with a size of 10 and moves the counter
                // to 2, so Load more then requests page 2.
                var pageSize = 10;
                var transactions = await _mobileRechargeService.GetMobileRechargeHistoryAsync(pageSize, _transactionsPage, cancellationToken);
                // A null or empty page adds nothing, but the counter still advances below, so the
                // next Load more asks for the page after it.
                if (transactions != null && transactions.Count > 0)
                {
                    _history.AddRange(transactions);
                }
                // Runs after the append so the flags cover every page loaded so far. If this call
                // or the fetch throws, the catch skips the page increment and the same page is
                // requested next time.
                await UpdateEvvaDorProfileAsync();
                RaisePropertyChanged(nameof(History));
                _transactionsPage++;
            }
            catch (Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private Task ExecuteRechargeNowAsyncCommand()
        {
            return NavigateToAsync("MobileRechargeMain", NavigationLink.Simple);
        }
        private Task ExecuteShowDetailsAsyncCommand(MobileRecharge mobileRechargeHistory)
        {
            try
            {
                IncrementBusyCounter();
                // The status screen gets the selected transaction through the TransactionId
                // parameter, which is set before navigating.
                NavigationService.AddParameter("TransactionId", mobileRechargeHistory.Id);
                return NavigateToAsync("MobileRechargeStatus", NavigationLink.Simple);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
        private Task ExecuteLoadMoreTransactionsAsyncCommand()
        {
            // TaskManager supplies the cancellation token that LoadHistoryAsync requires.
            return TaskManager.ExecuteWithCancellationToken(LoadHistoryAsync);
        }

        private async Task UpdateEvvaDorProfileAsync()
        {
            // Each flag is true when at least one loaded transaction's RechargeType matches by
            // EqualsCI, and both are sent as the text True or False.
            var hasInternationalMobileRechargeTransactions = History.Any(recharge => recharge.RechargeType.EqualsCI("International"));
            var hasLocalMobileRechargeTransactions = History.Any(recharge => recharge.RechargeType.EqualsCI("Local"));
            var profileAttributes = new Dictionary<string, string>
            {
                { "HasLocalMobileRechargeTransactions", hasLocalMobileRechargeTransactions.ToString() },
                { "HasInternationalMobileRechargeTransactions", hasInternationalMobileRechargeTransactions.ToString() }
            };
            await EventTracker?.UpdateUserProfileAsync(profileAttributes);
        }

        private async Task ExecuteAutomaticRechargeBundleCommandAsync()
        {
            EventTracker?.Log("v2_recharge_auto_renewal_manage_packs");
            await TaskManager.ExecuteWithCancellationToken(LoadAutoRenewalBundlesDetailsAsync);
            // Navigation happens only when details exist and contain at least one renewal.
            // Otherwise the no-active-bundle dialog is shown.
            if (_autoRenewalDeactivationDetails != null && _autoRenewalDeactivationDetails.MobileRechargeRenewalsDetails.Any())
            {
                // The details are handed over through NavigationServiceParameters.MobileRecharge,
                // not through NavigationService.AddParameter.
                NavigationServiceParameters.MobileRecharge.MRAutoRenewalBundleDetails = _autoRenewalDeactivationDetails;
                await NavigateToAsync("AutomaticRechargeBundles", NavigationLink.Simple);
                return;
            }
            await TaskManager.ExecuteWithCancellationToken(ctoken =>
            {
                return _dialogService.ShowAsync(LocalizationHelpers.GetString("MobileRecharge_No_Active_Bundle"), LocalizationHelpers.GetString("CTA_Ok"), ctoken);
            });
        }

        private async Task LoadAutoRenewalBundlesDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                // If this call fails, the field keeps the value stored by an earlier call, which
                // is null on first use.
                _autoRenewalDeactivationDetails = await _mobileRechargeService.GetMobileRechargeAutoRenewalBundlesAsync(cancellationToken);
            }
            catch (Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        #endregion Private Methods
    }
}
