/*
 * A view model for choosing an international mobile recharge product for a beneficiary passed in
 * through navigation parameters. On start it reads cached profile data and two remote
 * configuration values, logs a screen-open event, then loads products and afterwards the card
 * balance, one after the other. The remote flag picks between a paged product source that
 * load-more requests extend and a one-shot source that fetches data and credit products
 * separately. Results are added to a shared product list, which is turned into sorted cell view
 * models bound to the select command. Selecting a product with a non-zero amount stores it as a
 * navigation parameter and opens the summary page.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Api.Products;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewServices.Navigation;


namespace BelteZo.Core.Modules.MobileRecharge.InternationalRecharge
{
    public class InternationalRechargeSelectProductViewModel : ViewModelBase
    {
        /// <summary>
        /// Service that returns recharge products, either by page or by product category.
        /// </summary>
        private readonly IMobileRechargeService _mobileRechargeService;
        /// <summary>
        /// Last product accepted by the select command; the continue event reads it, so it keeps
        /// its old value when a selection is ignored.
        /// </summary>
        private MobileRechargeProduct _selectedProduct;
        private readonly IUsersService _usersService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        /// <summary>
        /// Kept only so it can be sent with the continue analytics event.
        /// </summary>
        private string _emiratesIdStatus;
        private string _mobileRechargeBundleDisplayNameKey;
        public bool EnableRechargeDataBundlesV2 { get; private set; }

        /// <summary>
        /// Next page to request from the paged source; StartAsync resets it to 1.
        /// </summary>
        private int _bundlesPageNumber;

        public override string NavigationKey
        {
            get { return "InternationalRechargeSelectProduct"; }
        }

        /// <summary>
        /// Rebuilt from the whole accumulated product list on every load, so it shows earlier pages
        /// as well as the newest.
        /// </summary>
        public IReadOnlyList<BundleCellViewModel> BundleCellViewModels;

        private MobileRechargeBeneficiary _selectedBeneficiary;
        private CardBalanceDetails _currentBalance;
        private List<MobileRechargeProduct> _products;

        public CardBalanceDetails CurrentBalance
        {
            get => _currentBalance;
            private set => Set(ref _currentBalance, value);
        }

        public List<MobileRechargeProduct> Products
        {
            get => _products;
            private set => Set(ref _products, value);
        }

        public IAsyncCommand<MobileRechargeProduct> SelectBundleAsyncCommand { get; }

        public IAsyncCommand LoadMoreBundlesAsyncCommand { get; }

        public InternationalRechargeSelectProductViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IMobileRechargeService mobileRechargeService, IUsersService usersService, IRemoteConfigurationService remoteConfigurationService) : base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _usersService = usersService;
            _remoteConfigurationService = remoteConfigurationService;
            SelectBundleAsyncCommand = Command<MobileRechargeProduct>.Async(ExecuteSelectBundleCommandAsync);
            // Load more runs only the paged source and does nothing when the paged flag is off.
            LoadMoreBundlesAsyncCommand = Command.Async(ExecuteLoadMoreBundlesAsync, DefaultCanExecuteAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // Call the base
            await base.StartAsync(cancellationToken);
            // Init
            _bundlesPageNumber = 1;
            // Read navigation service parameters
            _selectedBeneficiary = NavigationService.GetParameter<MobileRechargeBeneficiary>("SelectedBeneficiary");
            // Get user emirates ID status
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            _emiratesIdStatus = userProfile?.EmiratesIdStatus;
            // Both remote keys are version-dependent, so each app version can receive its own
            // value.
            var mobileRechargeBundleDisplayNameKey = FirebaseRemoteConfiguration.GetKey("mobile_recharge_bundle_display_name", isVersionDependent: true);
            _mobileRechargeBundleDisplayNameKey = await _remoteConfigurationService?.GetStringAsync(mobileRechargeBundleDisplayNameKey);
            var key = FirebaseRemoteConfiguration.GetKey("enable_recharge_data_bundles_v2", isVersionDependent: true);
            // Defaults to false, which selects the v1 category-based loading and v1 event names.
            EnableRechargeDataBundlesV2 = await _remoteConfigurationService?.GetBooleanAsync(key, false);
            string version = EnableRechargeDataBundlesV2 ? "v2" : "v1";

            //Log Event
            var attribute = new Dictionary<string, string>
            {
                {"Version",version}
            };
            EventTracker?.Log("v2_recharge_intl_bundle_selection_screen_open", attribute);
            // Load
            await GetBundlesAsync(cancellationToken);
            await GetCardBalanceAsync(cancellationToken);
        }
        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("International_Recharge");
        }
        public override void Cleanup()
        {
            // Only the balance is cleared; the product list and page counter stay until StartAsync
            // resets the counter.
            CurrentBalance = null;
          
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            //Navigate to MobileRechargeMain page and clear the navigation stack
            return NavigateToAsync("MobileRechargeMain", navigationLink: NavigationLink.Simple);
        }

        async Task ExecuteSelectBundleCommandAsync(MobileRechargeProduct product)
        {
            try
            {
                // A null product, a missing amount or an amount of 0 all become 0 and are ignored,
                // but the finally block still logs the continue event.
                if ((product?.SendAmount?.Amount ?? 0) == 0)
                {
                    return;
                }

                // Save selected product
                _selectedProduct = product;

                // Set before navigating, together with the SelectedProduct parameter, so both are
                // in place when the summary page opens.
                NavigationServiceParameters.MobileRecharge.MethodType = "International";

                NavigationService.AddParameter("SelectedProduct", _selectedProduct);

                // Navigate to the summary
                await NavigateToAsync("MobileRechargeSummary", navigationLink: NavigationLink.Simple);
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                LogContinueEvent();
            }
        }

        private async Task GetCardBalanceAsync(CancellationToken cancellationToken)
        {
            try
            {
                // The counter is decremented in finally, so it stays balanced even when the
                // balance call throws.
                IncrementBusyCounter();
                CurrentBalance = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);

            }
            catch (Exception ex)
            {
                // On failure the balance is cleared instead of keeping a stale value, and the
                // error is only reported, not shown.
                CurrentBalance = null;
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task GetBundlesAsync(CancellationToken cancellationToken)
        {
            // Start as empty lists so the finally block can test them even if a service call
            // throws before assigning them.
            IReadOnlyList<MobileRechargeProduct> bundles = new List<MobileRechargeProduct> { };
            IReadOnlyList<MobileRechargeProduct> credits = new List<MobileRechargeProduct> { };

            if (_products == null)
            {
                // The field is set directly, not through the Products property, and later loads
                // append to this same list.
                _products = new List<MobileRechargeProduct> { };
            }

            try
            {
                IncrementBusyCounter();

                // Mobile Bundles
                if (EnableRechargeDataBundlesV2)
                {
                    // The page number advances only after the call succeeds, so the first call
                    // requests page 1, each later call asks for the next page and a failed page is
                    // requested again.
                    bundles = await _mobileRechargeService.GetMobileRechargeProductsV2Async(_selectedBeneficiary.BeneficiaryId, _bundlesPageNumber, cancellationToken);
                    // Example: start loads page 1 and sets the counter to 2, so the first
                    // load-more asks for page 2 and leaves 3.
                    _bundlesPageNumber++;
                    if (bundles.Any())
                    {
                        _products.AddRange(bundles);
                    }
                }
                else
                {
                    // The v1 branch has no paging; it fetches data products and then credit
                    // products in one call of this method.
                    bundles = await _mobileRechargeService.GetMobileRechargeProductsAsync(_selectedBeneficiary.BeneficiaryId, "Data", cancellationToken);
                    if (bundles.Any())
                    {
                        _products?.AddRange(bundles);
                    }
                    // Mobile Credits
                    credits = await _mobileRechargeService.GetMobileRechargeProductsAsync(_selectedBeneficiary?.BeneficiaryId, "Credit", cancellationToken);
                    if (credits.Any())
                    {
                        _products?.AddRange(credits);
                    }
                }

                // OrderByDescending puts popular products first, and because it is stable each
                // group keeps the order the service returned.
                BundleCellViewModels = _products?
                    .OrderByDescending(x => x.IsPopular)
                    .Convert(p => ToCellViewModel(p, SelectBundleAsyncCommand, _mobileRechargeBundleDisplayNameKey))?
                    .AsReadOnly();
            }
            catch (Exception ex)
            {
                // Errors go to the shared error handler; products added before the failure stay in
                // the list.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
                // If we have some recharge products
                if (bundles.Any() || credits.Any())
                {
                    // The notification fires only when this call returned something, so an empty
                    // page or a failed first request leaves bound views untouched.
                    RaisePropertyChanged(nameof(BundleCellViewModels));
                }
            }

        }
        private static BundleCellViewModel ToCellViewModel(MobileRechargeProduct product, IAsyncCommand<MobileRechargeProduct> selectCommand, string productDisplayNameKey)
        {
            if (product == null)
            {
                return null;
            }

            // Each cell starts expanded and gets the display-name key read from remote
            // configuration at start.
            return new BundleCellViewModel(product, selectCommand, productDisplayNameKey)
            {
                IsExpanded = true
            };
        }

        private void LogContinueEvent()
        {
            //Log Event
            var eventName = EnableRechargeDataBundlesV2 ? "v2_recharge_intl_new_bundle_select" : "v2_recharge_intl_bundle_select";
            var attribute = new Dictionary<string, string>
            {
                {"Account Status", _emiratesIdStatus??string.Empty},
                {"Beneficiary Country", _selectedBeneficiary?.CountryCode??string.Empty},
                {"Recharge Type", _selectedProduct?.ProductType??string.Empty},
                {"Bundle Name", _selectedProduct?.Description??string.Empty},
                {"Amount", _selectedProduct?.SendAmount?.Amount.ToString()??string.Empty},
            };
            EventTracker?.Log(eventName, attribute);
        }

        async Task ExecuteLoadMoreBundlesAsync()
        {
            if (EnableRechargeDataBundlesV2)
            {
                // The task manager supplies the cancellation token, and each call appends the next
                // page to the current list.
                await TaskManager.ExecuteWithCancellationToken(GetBundlesAsync);
            }
        }
    }
}
