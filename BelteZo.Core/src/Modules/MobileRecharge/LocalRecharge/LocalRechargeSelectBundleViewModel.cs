/*
 * Lists data bundles for a chosen beneficiary and moves the user to the summary screen once one is
 * picked. StartAsync reads the beneficiary from navigation parameters and reads a remote flag that
 * chooses between a paged v2 listing and a single v1 listing. It then logs the screen-open event
 * and calls GetBundlesAsync. In v2 mode each load appends a page to the stored products and
 * rebuilds Bundles. Picking a bundle stores it, skips zero-amount items and runs the continue
 * step, which logs analytics and sets navigation parameters before navigating.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Api.Products;
using BelteZo.Models.Consts;
using Serilog;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.MobileRecharge.LocalRecharge
{
    public class LocalRechargeSelectBundleViewModel : BelteZo.Base.ViewModels.ViewModelBase
    {
        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly IUsersService _usersService;

        /// <summary>
        /// Set by the select command and read by the continue step and its analytics; StartAsync
        /// and Cleanup clear it so an earlier pick is not carried over.
        /// </summary>
        private MobileRechargeProduct _selectedBundle;
        private MobileRechargeBeneficiary _selectedBeneficiary;
        /// <summary>
        /// Next page to request in v2 mode.
        /// </summary>
        private int _bundlesPageNumber;

        /// <summary>
        /// Rebuilt as a new list on each load; its change is announced from GetBundlesAsync rather
        /// than by this setter.
        /// </summary>
        public IReadOnlyList<BundleCellViewModel> Bundles { get; private set; }

        /// <summary>
        /// Holds every v2 page loaded so far; GetBundlesAsync appends through the field directly,
        /// so the Products setter and its notification are not used on that path.
        /// </summary>
        private List<MobileRechargeProduct> _products;
        public List<MobileRechargeProduct> Products
        {
            get => _products;
            private set => Set(ref _products, value);
        }

        /// <summary>
        /// Read once per StartAsync; it picks the listing call, the analytics event names and
        /// whether loading more does anything.
        /// </summary>
        public bool EnableRechargeDataBundlesV2 { get; private set; }

        public override string NavigationKey => "LocalRechargeMain";
        public IAsyncCommand<MobileRechargeProduct> SelectDataBundleAsyncCommand { get; }
        public IAsyncCommand LoadMoreBundlesAsyncCommand { get; }

        /// <summary>
        /// Cached after the first profile lookup so later continue events can skip it.
        /// </summary>
        private string _emiratesIdStatus;

        public LocalRechargeSelectBundleViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMobileRechargeService mobileRechargeService,
            IUsersService usersService,
            IRemoteConfigurationService remoteConfigurationService)
        : base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _usersService = usersService;
            _remoteConfigurationService = remoteConfigurationService;

            SelectDataBundleAsyncCommand = Command<MobileRechargeProduct>.Async(ExecuteSelectBundleCommandAsync);
            LoadMoreBundlesAsyncCommand = Command.Async(ExecuteLoadMoreBundlesAsync, DefaultCanExecuteAsync);
        }

        /// <summary>
        /// Resets the selection and the page number; the beneficiary and the products already
        /// loaded are left as they are.
        /// </summary>
        public override void Cleanup()
        {
            _selectedBundle = null;
            _bundlesPageNumber = 1;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            _bundlesPageNumber = 1;
            // A missing beneficiary is tolerated: its id is read with ?. and a null id is passed
            // on to the service.
            _selectedBeneficiary = NavigationService.GetParameter<MobileRechargeBeneficiary>("SelectedBeneficiary");
            _selectedBundle = null;

            string remoteConfigKey = FirebaseRemoteConfiguration.GetKey("enable_recharge_data_bundles_v2", true);
            EnableRechargeDataBundlesV2 = await _remoteConfigurationService?.GetBooleanAsync(remoteConfigKey, false);

            // Tags the screen-open event so the two listings can be told apart.
            string version = EnableRechargeDataBundlesV2 ? "v2" : "v1";
            EventTracker?.Log("v2_recharge_local_bundle_selection_screen_open",
                new Dictionary<string, string> { { "Version", version } });

            await GetBundlesAsync(cancellationToken);
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Analytics - Continue
            LogContinueEventAsync(cancellationToken);

            // These shared navigation parameters are set before navigating so the summary screen
            // reads the local method and the selected product. The products top tab is also set
            // to the bundle tab, though no screen reads it back.
            NavigationServiceParameters.MobileRecharge.MethodType = "Local";
            NavigationService.AddParameter("SelectedProduct", _selectedBundle);
            NavigationServiceParameters.MobileRecharge.Products_SelectedTopTab = MobileRechargeSelectProductTabs.Bundle;
            return NavigateToAsync("MobileRechargeSummary", NavigationLink.Simple);
        }

        private async Task GetBundlesAsync(CancellationToken cancellationToken)
        {
            IReadOnlyList<MobileRechargeProduct> bundles = null;

            try
            {
                // Incremented inside the try and decremented in finally, so each path through the
                // method keeps the counter balanced.
                IncrementBusyCounter();

                if (EnableRechargeDataBundlesV2)
                {
                    // The page number advances only after the call succeeds, so the next call asks
                    // for the following page and a failed page is requested again. StartAsync and
                    // Cleanup reset it to 1.
                    bundles = await _mobileRechargeService.GetMobileRechargeProductsV2Async(
                        _selectedBeneficiary?.BeneficiaryId,
                        _bundlesPageNumber,
                        cancellationToken);
                    // Example: a first load requests page 1 and leaves the counter at 2, so the
                    // next load-more asks for page 2.
                    _bundlesPageNumber++;


                    // An empty page adds nothing, but Bundles is still rebuilt from the products
                    // already held.
                    if (bundles.Any())
                    {
                        if (_products == null)
                            _products = new List<MobileRechargeProduct>();
                        _products.AddRange(bundles);
                    }

                    // Rebuilt from the whole accumulated list, not only the new page: after two
                    // pages of 10, Bundles holds 20 cells. It stays null until the first non-empty
                    // page arrives.
                    Bundles = _products?.Convert(p => ToCellViewModel(p, SelectDataBundleAsyncCommand))?.AsReadOnly();
                }
                else
                {
                    // The v1 listing comes in one unpaged request with the "Data" argument, and
                    // its result replaces Bundles outright.
                    bundles = await _mobileRechargeService.GetMobileRechargeProductsAsync(
                       _selectedBeneficiary?.BeneficiaryId,
                       "Data",
                       cancellationToken);

                    Bundles = bundles?.Convert(p => ToCellViewModel(p, SelectDataBundleAsyncCommand))?.AsReadOnly();
                }
            }
            catch (Exception ex)
            {
                // The error is handed to the base handler and not rethrown, so StartAsync still
                // finishes.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Views are told about Bundles only when the latest call returned items.
                if (bundles.Any())
                    RaisePropertyChanged(nameof(Bundles));

                DecrementBusyCounter();
            }
        }

        private static BundleCellViewModel ToCellViewModel(MobileRechargeProduct product, IAsyncCommand<MobileRechargeProduct> selectCommand)
        {
            // A null product yields a null cell.
            if (product == null) return null;
            // Every cell shares the same select command, so a tap on any cell goes through
            // ExecuteSelectBundleCommandAsync.
            return new BundleCellViewModel(product, selectCommand, "")
            {
                IsExpanded = true,
            };
        }

        private async Task ExecuteSelectBundleCommandAsync(MobileRechargeProduct dataBundle)
        {
            try
            {
                _selectedBundle = dataBundle;
                // A zero send amount keeps the bundle stored but does not navigate. A null
                // SendAmount makes the comparison false, so such a bundle continues.
                if (_selectedBundle?.SendAmount?.Amount == 0)
                    return;

                // TaskManager supplies the cancellation token passed to the continue step.
                await TaskManager.ExecuteWithCancellationToken(ExecuteContinueCommandAsync);
            }
            catch (Exception ex)
            {
                // Failures here are logged through EventTracker rather than shown through
                // ErrorHandler.
                await EventTracker?.ErrorAsync(ex);
            }
        }

        private async Task LogContinueEventAsync(CancellationToken cancellationToken)
        {
            if (_selectedBundle == null) return;

            // If the cached profile returns a blank status, the lookup runs again on the next
            // continue.
            if (string.IsNullOrWhiteSpace(_emiratesIdStatus))
            {
                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                _emiratesIdStatus = userProfile.EmiratesIdStatus;
            }

            var eventTitle = EnableRechargeDataBundlesV2
                ? "v2_recharge_local_new_bundle_select"
                : "v2_recharge_local_amount_select";

            // Missing values become empty strings, so all four keys are always present. Amount
            // reports the receive amount, while the select command checks the send amount.
            var events = new Dictionary<string, string>
            {
                { "Account Status", _emiratesIdStatus ?? string.Empty },
                { "Recharge Type", _selectedBundle?.ProductType ?? string.Empty },
                { "Bundle Name", _selectedBundle?.Description ?? string.Empty },
                { "Amount", _selectedBundle?.ReceiveAmount?.Amount.ToString() ?? string.Empty },
            };
            EventTracker?.Log(eventTitle, events);
        }

        private async Task ExecuteLoadMoreBundlesAsync()
        {
            // In v1 mode this does nothing, since the v1 call returns the full list in one
            // request.
            if(EnableRechargeDataBundlesV2)
                await TaskManager.ExecuteWithCancellationToken(GetBundlesAsync);
        }
    }
}
