/*
 * Loads calling-card products for the operator picked on the previous screen, shows the user's
 * card balance, and forwards the chosen product to the recharge summary. StartAsync first clears
 * CanContinue and caches the Emirates ID status from the cached user profile, then fetches
 * products and then balance, each inside the busy counter so the view can show progress. Selecting
 * a product stores it as the "SelectedProduct" navigation parameter, sets the recharge method type
 * to calling cards and navigates. An analytics event with the account status and chosen amount is
 * logged whether or not that navigation succeeds.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.Users;
using BelteZo.Base.ViewModels;
using BelteZo.Localization;
using System.Collections.Generic;
using BelteZo.Models;
using System;
using BelteZo.Models.Api;
using BelteZo.Models.Api.Products;
using static BelteZo.Models.NavigationServiceParameters;

namespace BelteZo.Core.Modules.MobileRecharge.InternationalCallingCards
{
    public class
        InternationalCallingCardSelectAmountViewModel : BelteZo.Base.ViewModels.ViewModelBase
    {
        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// Filled in StartAsync from the cached profile; null when no profile is cached, which
        /// LogContinueEvent turns into an empty string.
        /// </summary>
        private string _emiratesIdStatus;
        private CardBalanceDetails _currentBalance;

        private MobileRechargeProduct _selectedProduct;
        private IReadOnlyList<MobileRechargeProduct> _products;

        public CardBalanceDetails CurrentBalance
        {
            get => _currentBalance;
            private set => Set(ref _currentBalance, value);
        }

        public IReadOnlyList<MobileRechargeProduct> Products
        {
            get => this._products;
            private set => this.Set(ref this._products, value);
        }

        public override string NavigationKey =>
            "InternationalCallingCardSelectAmount";

        public IAsyncCommand<MobileRechargeProduct> SelectProductAsyncCommand { get; }

        public InternationalCallingCardSelectAmountViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMobileRechargeService mobileRechargeService,
            IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _usersService = usersService;

            SelectProductAsyncCommand =
                Command<MobileRechargeProduct>.Async(ExecuteSelectProductCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Reset on each start so the screen begins with continue disabled until a product is
            // picked.
            this.CanContinue = false;
            var userprofile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            _emiratesIdStatus = userprofile?.EmiratesIdStatus;

            // Products and balance load one after the other, so a slow products call also delays
            // the balance.
            await GetProductsAsync(cancellationToken);
            await GetCardBalanceAsync(cancellationToken);
        }

        private async Task GetProductsAsync(CancellationToken cancellationToken)
        {
            // Written to the field rather than the property, so no notification fires yet; the
            // finally block raises one after the fetch, whether it succeeded, failed or found no
            // operator.
            this._products = null;
            try
            {
                this.IncrementBusyCounter();

                // The operator screen's select command stores this under the same key; if it is
                // absent, Products stays null.
                var selectedOperator = this.NavigationService.GetParameter<MobileOperator>("SelectedMobileOperator");

                if (selectedOperator != null)
                {
                    // The short name is the text inside the first parentheses: "Alpha (AB)" splits
                    // into "Alpha ", "AB", "" and gives "AB". A name with no parentheses yields
                    // one element, so an empty short name is sent.
                    var mobileOperatorArr = selectedOperator?.Name?.Split('(', ')');
                    var shortName = string.Empty;
                    if (mobileOperatorArr.Length>1)
                    {
                        shortName = mobileOperatorArr[1];
                    }

                    this._products = await
                        this._mobileRechargeService.GetMobileRechargeCallingCardsAsync(shortName,
                            cancellationToken);
                }
            }
            catch(Exception ex)
            {
                // The error is reported and swallowed, and Products stays null because the
                // assignment above never ran.
                await this.EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                this.DecrementBusyCounter();
                this.RaisePropertyChanged(nameof(this.Products));
            }
        }

        private async Task ExecuteSelectProductCommandAsync(MobileRechargeProduct card)
        {
            try
            {
                // Stored before navigating so that LogContinueEvent in the finally block can
                // report the amount even if navigation throws.
                _selectedProduct = card;
                this.CanContinue = true;

                // A static member, so this method type is shared across the app rather than held
                // by this view model.
                BelteZo.Models.NavigationServiceParameters.MobileRecharge.MethodType =
                    "CallingCards";

                // Added before the navigation call so the parameter is already in place when the
                // summary screen opens.
                NavigationService.AddParameter("SelectedProduct", _selectedProduct);
                await NavigateToAsync("MobileRechargeSummary", NavigationLink.Simple);
            }
            catch (Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
            finally
            {
                LogContinueEvent();
            }
        }

        protected override string GetTitle() =>
            LocalizationHelpers.GetString("Recharge_MethodType_CallingCards");

        private async Task GetCardBalanceAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                CurrentBalance =
                    await _usersService.GetCardBalanceDetailsAsync(
                        false,
                        cancellationToken);
            }
            catch (Exception e)
            {
                // Cleared on failure so the view does not keep showing a balance from an earlier
                // load.
                CurrentBalance = null;
                await this.EventTracker?.ErrorAsync(e);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private void LogContinueEvent()
        {
            const string eventName = "v2_recharge_calling_card_select";
            const string accountStatusKey = "Account Status";
            const string amountSelectedKey = "Amount Selected";

            var properties = new Dictionary<string, string>
            {
                {accountStatusKey, _emiratesIdStatus ?? string.Empty}
            };

            // With a ReceiveAmount.Amount of 50 this logs "50"; if there is no product or no
            // receive amount, an empty string is logged.
            properties.Add(amountSelectedKey,_selectedProduct?.ReceiveAmount?.Amount.ToString() ?? string.Empty);
            this.EventTracker?.Log(eventName, properties);
        }
    }
}
