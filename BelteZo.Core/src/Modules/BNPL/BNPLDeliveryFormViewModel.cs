/*
 * Collects a delivery address for a buy-now-pay-later order that was placed without one, or
 * records that the buyer does not know it. StartAsync reads the pending order from the shared
 * navigation parameters, builds three required text fields and loads the city list. Field edits
 * and city picks then re-evaluate CanContinue. Both the continue and the don't-know-address
 * commands go through SaveOrderAsync, which sends the update, stores the returned order in the
 * navigation parameters and opens the order-successful screen. The busy counter gates both saving
 * and CanContinue, so a tap while a load or save is running does nothing.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Core.Services.BNPL;
using BelteZo.Core.Services.Lookup;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.BNPL;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.BNPL
{
    /// <summary>
    /// Each InputDetail built here gets this instance as its listener, so every edit raises
    /// CanContinue.
    /// </summary>
    public class BNPLDeliveryFormViewModel : ViewModelBase, IInputDetailValueChangedListener
    {
        private readonly IBNPLService _bnplService;
        private readonly ILookupService _lookupService;

        /// <summary>
        /// Built in the constructor rather than injected; GetCanContinue runs CheckRule against
        /// every field.
        /// </summary>
        private readonly IValidator _inputDetailsValidator;

        private List<InputDetail> _details;
        private BNPLCity _selectedCity;
        /// <summary>
        /// Read from the navigation parameters in StartAsync; both GetCanContinue and
        /// SaveOrderAsync require its OrderId.
        /// </summary>
        private BNPLOrderWithoutAddress _orderWithoutAddress;
        private IReadOnlyList<BNPLCity> _cities;

        public List<InputDetail> Details
        {
            get => _details;
            private set => Set(ref _details, value);
        }

        public IReadOnlyList<BNPLCity> Cities
        {
            get => _cities;
            private set => Set(ref _cities, value);
        }

        /// <summary>
        /// Computed on every read rather than stored, so a view only sees a change when
        /// RaisePropertyChanged(nameof(CanContinue)) is called, which the edit, city-selection and
        /// start paths do.
        /// </summary>
        public override bool CanContinue => GetCanContinue();

        #region Commands

        public IAsyncCommand DontKnowAddressAsyncCommand { get; set; }

        public IAsyncCommand<BNPLCity> SelectCityAsyncCommand { get; set; }

        #endregion

        public override string NavigationKey => "BNPLDeliveryForm";

        public BNPLDeliveryFormViewModel(
            IBNPLService bnplService,
            ILookupService lookupService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            _inputDetailsValidator = new InputFieldValidator();

            _bnplService = bnplService;
            _lookupService = lookupService;

            DontKnowAddressAsyncCommand = Command.Async(ExecuteDontKnowAddressCommandAsync);
            SelectCityAsyncCommand = Command<BNPLCity>.Async(ExecuteSelectCityCommandAsync);
        }

        public override void Cleanup()
        {
            _details = null;
            base.Cleanup();
        }

        /// <summary>
        /// Called by the fields created in GetInputDetails whenever their value changes.
        /// </summary>
        public void OnValueChanged(InputDetail detail)
            => RaisePropertyChanged(nameof(CanContinue));

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Going back drops the pending order before the order-successful screen opens.
            NavigationServiceParameters.Market.MarketOrderNoDeliveryAddress = null;

            EventTracker.Log("bnpl_deliveryaddress_back");

            return NavigateToAsync("BNPLOrderSuccessful", NavigationLink.Simple);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                // While the counter is above zero IsBusy holds, which keeps CanContinue false and
                // makes SaveOrderAsync return early.
                IncrementBusyCounter();

                _orderWithoutAddress = NavigationServiceParameters.Market.MarketOrderNoDeliveryAddress;

                GetInputDetails();

                // Loaded after the fields exist, so if this call fails the error is logged, Cities
                // stays unset and the fields are still shown.
                Cities = await _lookupService.GetBnplCitiesAsync(cancellationToken);
            }
            catch (Exception e)
            {
                await EventTracker.ErrorAsync(e);
            }
            finally
            {
                EventTracker.Log("bnpl_deliveryaddress_open");

                DecrementBusyCounter();

                // Raised after the decrement because IsBusy kept CanContinue false until this
                // point.
                RaisePropertyChanged(nameof(CanContinue));
            }
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                // The same rule the view binds to is checked again here; if it fails, only the
                // confirm event is logged.
                if (CanContinue)
                {
                    await SaveOrderAsync(isDeliveryAddressAvailable: true, cancellationToken);
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                EventTracker.Log("bnpl_deliveryaddress_confirm");
            }
        }

        private Task ExecuteDontKnowAddressCommandAsync()
            => TaskManager.ExecuteWithCancellationToken(ExecuteDontKnowAddressCommandAsync);

        private async Task ExecuteDontKnowAddressCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                // SaveOrderAsync checks IsBusy as well, so a busy state stops the skip path at
                // either point.
                if (!IsBusy)
                {
                    await SaveOrderAsync(isDeliveryAddressAvailable: false, cancellationToken);
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                EventTracker.Log("bnpl_deliveryaddress_skip");
            }
        }

        private async Task SaveOrderAsync(bool isDeliveryAddressAvailable, CancellationToken cancellationToken)
        {
            // Returning here also skips navigation, so a call made during another load or save is
            // a silent no-op.
            if (IsBusy)
                return;

            BNPLOrder order = null;

            try
            {
                IncrementBusyCounter();

                var orderId = _orderWithoutAddress?.OrderId;

                // This throw happens after the increment, so the finally block still decrements
                // the counter and stores a null order.
                if (string.IsNullOrWhiteSpace(orderId))
                    throw new Exception("NULL order ID");

                var request = new BNPLOrderUpdateDeliveryAddressRequest
                {
                    OrderId = orderId
                };

                // When false, only OrderId is sent and every address field is left unset.
                if (isDeliveryAddressAvailable)
                {
                    // First returns null if a field type is missing, and that field is then sent as
                    // null, so these type names must match the ones built in GetInputDetails.
                    request.Area = Details.First(d => d.Type == "Area")?.ToString();
                    request.BuildingName = Details.First(d => d.Type == "BuildingNameOrNo")?.ToString();
                    request.RoomNo = Details.First(d => d.Type == "RoomNoOrFloorNo")?.Value?.ToString();
                    // _selectedCity is non-null here because the only caller passing true checks
                    // CanContinue first, and CanContinue requires a selected city.
                    request.CityId = _selectedCity.Id;
                }

                // Save BNPL order
                order = await _bnplService.UpdateOrderDeliveryAddressAsync(request, cancellationToken);

                // Cleared only after the service returns, so a failed save leaves the pending
                // order in place.
                NavigationServiceParameters.Market.MarketOrderNoDeliveryAddress = null;
            }
            catch
            {
                order = null;
                throw;
            }
            finally
            {
                // Holds the returned order on success and null on failure; the new-order flag is
                // set in both cases.
                NavigationServiceParameters.Market.MarketOrder = order;
                NavigationServiceParameters.Market.IsNewMarketOrder = true;

                DecrementBusyCounter();
            }

            // Opened only after the saved order and the new-order flag are stored, as the
            // confirmation screen reads them.
            await NavigateToAsync("BNPLOrderSuccessful", NavigationLink.Simple);
        }

        /// <summary>
        /// Stores the choice and completes at once; the command has no asynchronous work.
        /// </summary>
        private Task ExecuteSelectCityCommandAsync(BNPLCity city)
        {
            _selectedCity = city;

            RaisePropertyChanged(nameof(CanContinue));

            return Task.CompletedTask;
        }

        private void GetInputDetails()
        {
            // Replacing the list goes through Set so the view is notified; each field needs at
            // least one character.
            Details = new List<InputDetail>
            {
                new InputDetail(this) { Type = "BuildingNameOrNo", MinLength = 1 },
                new InputDetail(this) { Type = "RoomNoOrFloorNo",  MinLength = 1 },
                new InputDetail(this) { Type = "Area", MinLength = 1 }
            };
        }

        private bool GetCanContinue()
        {
            // The cheap checks run first, so the per-field loop runs only once an order ID, a city
            // and some fields are present.
            if (IsBusy ||
                string.IsNullOrWhiteSpace(_orderWithoutAddress?.OrderId) ||
                _selectedCity == null ||
                !Details.Any())
            {
                return false;
            }

            if (_inputDetailsValidator != null)
            {
                foreach (var item in Details)
                {
                    // Stops at the first field that fails its rule.
                    if (!_inputDetailsValidator.CheckRule(item))
                        return false;
                }
            }

            return true;
        }
    }
}
