/*
 * Shows the recharge products for a chosen beneficiary, lets the user mark one as selected, and
 * passes that product on to the summary screen. On start it reads the beneficiary from the
 * navigation parameters and loads either calling-card products or credit products. Which list it
 * loads depends on the method type read when the object is built. Selecting a product rewrites
 * each product's State in place so the list shows the choice, and both selecting and continuing
 * log analytics events. The selected-product field is the shared state that decides whether
 * Continue is enabled and what the summary screen receives.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Localization;
using BelteZo.Models.Api.Products;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.MobileRecharge.LocalRecharge
{
    public class LocalRechargeSelectCreditViewModel : ViewModelBase
    {
        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// Read once, when the view model is created, from the shared navigation parameters; it
        /// decides which product list is loaded and which event name and method type are used
        /// later.
        /// </summary>
        private bool IsLocalCallingCardRecharge = NavigationServiceParameters.MobileRecharge.MethodType.EqualsCI("LocalCallingCards");

        private MobileRechargeProduct _selectedCredit;
        private MobileRechargeBeneficiary _selectedBeneficiary;
        /// <summary>
        /// Filled from the cached user profile the first time a continue event is logged; the
        /// select event only reads whatever value is already held, which may be none.
        /// </summary>
        private string _emiratesIdStatus;
        public override string NavigationKey => "LocalRechargeMain";

        private IReadOnlyList<MobileRechargeProduct> _credits;

        public IReadOnlyList<MobileRechargeProduct> Credits
        {
            get => _credits;
            private set => Set(ref _credits, value);
        }

        public IAsyncCommand<MobileRechargeProduct> SelectCreditAsyncCommand { get; }

        public LocalRechargeSelectCreditViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMobileRechargeService mobileRechargeService,
            IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _usersService = usersService;

            SelectCreditAsyncCommand = Command<MobileRechargeProduct>.Async(ExecuteSelectCreditCommandAsync);
        }

        public override void Cleanup()
        {
            // Clearing the selection and setting the selected entry back to Available means a
            // reused screen shows no choice, and SetCanContinue then disables Continue.
            _selectedCredit = null;

            var credit = Credits.First(s => s.State == MobileRechargeCreditState.Selected);
            if (credit != null)
            {
                credit.State = MobileRechargeCreditState.Available;
            }

            SetCanContinue();
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            _selectedBeneficiary = NavigationService.GetParameter<MobileRechargeBeneficiary>(
                "SelectedBeneficiary");

            // Reset before loading so a selection from an earlier visit cannot enable Continue for
            // a freshly loaded list.
            _selectedCredit = null;

            await GetCreditsAsync(cancellationToken);

            SetCanContinue();
        }

        private async Task GetCreditsAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                if (IsLocalCallingCardRecharge)
                {
                    Credits = await _mobileRechargeService.GetMobileRechargeLocalCallingCardProductsAsync(cancellationToken);
                }
                else
                {
                    // The beneficiary id is passed as null when no beneficiary parameter was set,
                    // together with the fixed product type "Credit".
                    Credits = await _mobileRechargeService.GetMobileRechargeProductsAsync(
                        _selectedBeneficiary?.BeneficiaryId, "Credit",
                        cancellationToken);
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
                // After the error is handled the list is cleared rather than left holding earlier
                // results.
                Credits = null;
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task ExecuteSelectCreditCommandAsync(MobileRechargeProduct product)
        {
            // Kept so the finally block can tell whether the selection actually changed.
            var oldSelectedProductCode = _selectedCredit?.ProductCode;

            try
            {
                _selectedCredit = null;

                // A null or Unavailable product leaves nothing selected, so tapping an unavailable
                // entry also drops the earlier choice.
                if (product != null && product.State != MobileRechargeCreditState.Unavailable &&
                    Credits.Any())
                {
                    foreach (var item in Credits)
                    {
                        // Every entry that is not Unavailable is reset first, then the entry whose
                        // ProductCode matches, ignoring case, is marked Selected, so the
                        // previously chosen entry goes back to Available.
                        if (item.State != MobileRechargeCreditState.Unavailable)
                        {
                            item.State = MobileRechargeCreditState.Available;
                        }

                        if (item.ProductCode.EqualsCI(product.ProductCode))
                        {
                            item.State = MobileRechargeCreditState.Selected;

                            // The command parameter is stored, not the list item; the two are
                            // matched only by ProductCode.
                            _selectedCredit = product;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (EventTracker != null)
                {
                    await EventTracker.ErrorAsync(e);
                }
            }
            finally
            {
                LogSelectCreditEvent();

                // A change for Credits is raised only when the selected code differs, so going
                // from code A to B notifies the view while tapping A again does not.
                if (!oldSelectedProductCode.EqualsCI(_selectedCredit?.ProductCode))
                {
                    RaisePropertyChanged(nameof(Credits));
                }

                SetCanContinue();
            }
        }

        private void SetCanContinue()
        {
            CanContinue = _selectedCredit != null;
        }

        protected override async Task ExecuteContinueCommandAsync(
            CancellationToken cancellationToken)
        {
            LogContinueEventAsync(cancellationToken);

            // The mode is written back to the shared parameters so the summary screen works in the
            // same local or calling-card mode as this screen.
            NavigationServiceParameters.MobileRecharge.MethodType =
                this.IsLocalCallingCardRecharge
                    ? "LocalCallingCards"
                    : "Local";

            NavigationService.AddParameter("SelectedProduct",
                _selectedCredit);

            await NavigateToAsync("MobileRechargeSummary", NavigationLink.Simple);
        }

        private async Task LogContinueEventAsync(CancellationToken cancellationToken)
        {
            if (_selectedCredit != null)
            {
                // The profile is looked up only while no status is held, so a blank status leads
                // to a fresh lookup on the next continue.
                if (string.IsNullOrWhiteSpace(_emiratesIdStatus))
                {
                    var userData = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                    _emiratesIdStatus = userData.EmiratesIdStatus;
                }

                // Missing values become empty strings so every key is present in the logged data.
                var dataToLog = new Dictionary<string, string>
                {
                    {"Account Status", _emiratesIdStatus ?? string.Empty},
                    {"Recharge Type", _selectedCredit?.ProductType ?? string.Empty},
                    {"Bundle Name", _selectedCredit?.Description ?? string.Empty},
                    {"Amount", _selectedCredit?.ReceiveAmount?.Amount.ToString() ?? string.Empty}
                };

                EventTracker?.Log("v2_recharge_local_amount_select", dataToLog);
            }
        }

        private void LogSelectCreditEvent()
        {
            // No event is logged when the tap left nothing selected.
            if (_selectedCredit == null)
            {
                return;
            }

            var dataToLog = new Dictionary<string, string>
            {
                {"Account Status", _emiratesIdStatus ?? string.Empty},
                {"Recharge Type", _selectedCredit?.ProductType ?? string.Empty},
                {"Amount", _selectedCredit?.ReceiveAmount?.Amount.ToString() ?? string.Empty}
            };

            // The event name follows the calling-card mode that was fixed at construction.
            var eventName = this.IsLocalCallingCardRecharge ? "v2_virgin_amount_select" : "v2_local_recharge_amount_select";

            EventTracker?.Log(eventName, dataToLog);
        }
    }
}
