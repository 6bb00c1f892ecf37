/*
 * Shows the delivery-address form for a BNPL order that was placed without one, and passes the
 * user's input to BNPLDeliveryFormViewModel. FindControls caches the views, SetupControls fills
 * the static texts and the order number and prepares the input-field list, and view-model property
 * changes rebuild the field list or the city spinner. City choices, both the automatic first pick
 * and later spinner selections, go to SelectCityAsyncCommand. The "don't know my address" button
 * goes to DontKnowAddressAsyncCommand. Views missing from the layout are mostly skipped through
 * null checks.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Droid.Control.InputFields;
using BelteZo.Core.Modules.BNPL;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Spinner = Android.Widget.Spinner;

namespace BelteZo.Droid.Core.BNPL
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BNPLDeliveryFormActivity : ActivityBase<BNPLDeliveryFormViewModel>
    {
        /// <summary>
        /// Shows the input fields built from ViewModel.Details; it gets a new adapter each time
        /// Details changes.
        /// </summary>
        private NestedRecyclerView _deliveryDetailsRecyclerView;
        /// <summary>
        /// Filled from ViewModel.Cities; its positions match that list one to one, which
        /// OnCitySelected relies on.
        /// </summary>
        private Spinner _citiesSpinner;

        /// <summary>
        /// Kept in a field so that the decoration is added only once, even if
        /// SetupDeliveryDetailsRecyclerView runs again.
        /// </summary>
        private OffsetDecorator _deliveryDetailsOffsetDecorator;


        private TextView _orderSuccessfulTextView;
        private TextView _orderIDTextView;
        private TextView _titleTextView;
        private TextView _instructionTextView;
        private Button _dontKnowAddressButton;

        protected override int LayoutId
            => Resource.Layout.BNPL_DeliveryFormLayout;

        public BNPLDeliveryFormActivity() : base()
        {
        }

        public BNPLDeliveryFormActivity(nint handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            // FindViewById returns null when the layout has no such id, which is why later code
            // mostly uses ?. or explicit null checks.
            _orderSuccessfulTextView = FindViewById<TextView>(Resource.Id.OrderSuccessfulTextView);
            _orderIDTextView = FindViewById<TextView>(Resource.Id.OrderIDTextView);
            _titleTextView = FindViewById<TextView>(Resource.Id.TitleTextView);
            _instructionTextView = FindViewById<TextView>(Resource.Id.InstructionTextView);
            _dontKnowAddressButton = FindViewById<Button>(Resource.Id.DontKnowAddressButton);

            _deliveryDetailsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.DeliveryDetailsRecyclerView);
            _citiesSpinner = FindViewById<Spinner>(Resource.Id.CitiesSpinner);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _orderSuccessfulTextView?.SetText(LocalizationHelpers.GetString("BNPL_DeliveryForm_OrderSuccessful"));
            _titleTextView?.SetText(LocalizationHelpers.GetString("BNPL_DeliveryForm_EnterDeliveryAddress"));
            _instructionTextView?.SetText(LocalizationHelpers.GetString("BNPL_DeliveryForm_Instruction"));
            ContinueButton?.SetText(LocalizationHelpers.GetString("Next"));
            _dontKnowAddressButton?.SetText(LocalizationHelpers.GetString("BNPL_DeliveryForm_IDontKnowMyAddress"));

            SetupDeliveryDetailsRecyclerView();

            // The order comes from the shared navigation parameters and is not passed to the
            // activity directly; without an order, the format receives 0 as the order number.
            var orderNoDeliveryAddress = Models.NavigationServiceParameters.Market.MarketOrderNoDeliveryAddress;
            string orderIDFormat = LocalizationHelpers.GetString("BNPL_DeliveryForm_OrderID");
            string orderIDText = string.Format(orderIDFormat, orderNoDeliveryAddress?.OrderNumber ?? 0);
            _orderIDTextView?.SetText(orderIDText);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only Details and Cities are handled here; any other property is left to the base
            // class.
            switch (propertyName)
            {
                case nameof(BNPLDeliveryFormViewModel.Details):
                    UpdateDeliveryDetailsRecyclerView();
                    break;

                case nameof(BNPLDeliveryFormViewModel.Cities):
                    UpdateCitiesView();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The spinner is optional in the layout, so the handler is attached only when it
            // exists.
            if (_citiesSpinner != null)
            {
                _citiesSpinner.ItemSelected += OnCitySelected;
            }

            _dontKnowAddressButton.BindClick(OnDontKnowAddressButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Detaches the same handlers that SubscribeToViewEvents attached, and does so before
            // the base class runs its own teardown.
            if (_citiesSpinner != null)
            {
                _citiesSpinner.ItemSelected -= OnCitySelected;
            }

            _dontKnowAddressButton.UnbindClick(OnDontKnowAddressButtonClick);

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Rebuilds the spinner adapter from the current Cities list and then immediately selects
        /// the first city through the command. It does nothing when there is no spinner, or when
        /// Cities is null or empty.
        /// </summary>
        private void UpdateCitiesView()
        {
            if (_citiesSpinner == null)
            {
                return;
            }

            // A null view model or a null Cities list turns into false through ?? false, so these
            // cases leave the spinner as it is, just as an empty list does.
            if (!(ViewModel?.Cities?.Any() ?? false))
            {
                return;
            }

            // ToArray keeps the list order, so each spinner position indexes the same city in
            // ViewModel.Cities; the adapter displays each city by its text form.
            var cityArrayAdapter = new ArrayAdapter<Models.BNPL.BNPLCity>(
                this, 
                Resource.Layout.CalroDex_TextView, 
                ViewModel.Cities.ToArray());
            cityArrayAdapter.SetDropDownViewResource(Resource.Layout.CalroDex_TextView);

            _citiesSpinner.Adapter = cityArrayAdapter;

            var defaultCity = ViewModel.Cities.First();
            // Selects the first city as soon as the list loads, so the view model has a city even
            // if the user never touches the spinner; the returned task is not awaited.
            ViewModel?.SelectCityAsyncCommand?.ExecuteAsync(defaultCity);
        }

        private void SetupDeliveryDetailsRecyclerView()
        {
            if (_deliveryDetailsRecyclerView == null)
            {
                return;
            }

            // The layout manager is replaced on every call, while the decorator below is added
            // only the first time.
            var layoutManager = new LinearLayoutManager(this);
            _deliveryDetailsRecyclerView.SetLayoutManager(layoutManager);

            if (_deliveryDetailsOffsetDecorator != null)
            {
                return;
            }

            _deliveryDetailsOffsetDecorator = new OffsetDecorator(this, 3);
            _deliveryDetailsRecyclerView.AddItemDecoration(_deliveryDetailsOffsetDecorator);
        }

        private void UpdateDeliveryDetailsRecyclerView()
        {
            if (_deliveryDetailsRecyclerView == null)
            {
                return;
            }

            // Creates a new adapter over the current Details on each change instead of updating
            // the old one; Details may be null here.
            var adapter = new InputFieldsRecyclerViewAdapter(this, ViewModel?.Details);
            _deliveryDetailsRecyclerView.SetAdapter(adapter);
        }

        private void OnDontKnowAddressButtonClick(object sender, EventArgs e)
        {
            // The command's task is not awaited; it is handed to FireAndForgetSafeAsync together
            // with the view model's ErrorHandler.
            ViewModel?.DontKnowAddressAsyncCommand?.ExecuteAsync()?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void OnCitySelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // e.Position indexes Cities directly, which is only valid while the spinner adapter
            // was built from this same list in the same order.
            var selectedCity = ViewModel?.Cities[e.Position];
            ViewModel?.SelectCityAsyncCommand?.ExecuteAsync(selectedCity);
        }
    }
}
