/*
 * Portrait screen for choosing a bill provider within a category, with a control to change the
 * country. It reacts to SelectProviderViewModel property changes: a new Providers list gets a
 * fresh adapter and switches between the scrolling list and a no-billers message, CategoryName
 * fills the subtitle, Country sets the label and the flag, and IsBusy toggles the progress bar.
 * Tapping the country area runs ChangeCountryAsyncCommand. Controls are found once, given
 * localized texts, and all released in Cleanup.
 */
namespace BelteZo.Droid.Core.BillPayments
{
    using Android.Content.PM;
    using Android.Views;
    using Android.Widget;
    using AndroidX.AppCompat.Widget;
    using AndroidX.Core.Widget;
    using AndroidX.RecyclerView.Widget;
    using BelteZo.Droid.Base;
    using BelteZo.Droid.Controls;
    using BelteZo.Core.Modules.BillPayments;
    using BelteZo.Droid.Helpers;
    using BelteZo.Localization;
    using System;
    using BelteZo.Base.Services.Helpers;
    using BelteZo.Base.Utilities;

    [global::Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SelectProviderActivity : ActivityBase<SelectProviderViewModel>
    {
        #region Fields

        private TextView _titleTextView;
        private TextView _categoryTextView;
        private RecyclerView _providersRecyclerView;
        private TextView _changeCountryTextView;
        private AppCompatImageView _changeCountryImageView;
        private AppCompatImageView _selectCountryDropDownImageView;
        private OffsetDecorator _amountsItemDecoration;
        private View _changeCountryView;
        private LinearLayout _noBillersFoundLinearLayout;
        private NestedScrollView _providersNestedScrollView;
        private TextView _noBillersFoundTextView;
        private TextView _noBillersFoundInstructionsTextView;
        private ElriFen _providersProgressBar;

        #endregion Fields

        #region Properties

        protected override int LayoutId => Resource.Layout.activity_bill_payments_select_providers;

        protected override int StatusBarColorResourceId => Resource.Color.white_color;

        protected override string MainMenuItem => "/billpayments";

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Android creates activities through this parameterless constructor.
        /// </summary>
        public SelectProviderActivity()
        {
        }

        /// <summary>
        /// Called by the Xamarin.Android runtime when it wraps an existing Java instance.
        /// </summary>
        public SelectProviderActivity(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
        #endregion Constructors

        #region Methods

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.bill_payments_select_provider_title_textView);
            _categoryTextView = FindViewById<TextView>(Resource.Id.bill_payments_select_provider_categoryTextView);
            _providersRecyclerView = FindViewById<RecyclerView>(Resource.Id.bill_payments_select_provider_recyclerView);
            _changeCountryTextView = FindViewById<TextView>(Resource.Id.changeCountryTextView);
            _changeCountryImageView = FindViewById<AppCompatImageView>(Resource.Id.changeCountryImageView);
            _selectCountryDropDownImageView = FindViewById<AppCompatImageView>(Resource.Id.selectCountryDropDownImageView);
            _changeCountryView = FindViewById<View>(Resource.Id.changeCountryView);
            _noBillersFoundLinearLayout = FindViewById<LinearLayout>(Resource.Id.bill_payments_noBillersFound_linearLayout);
            _providersNestedScrollView = FindViewById<NestedScrollView>(Resource.Id.bill_payments_select_provider_nested_scroll_view);
            _noBillersFoundTextView = FindViewById<TextView>(Resource.Id.bill_payments_noBillersFound_textView);
            _noBillersFoundInstructionsTextView = FindViewById<TextView>(Resource.Id.bill_payments_noBillersFound_instructions_textView);
            _providersProgressBar = FindViewById<ElriFen>(Resource.Id.bill_payments_select_provider_progressBar);
        }

        protected override void Cleanup()
        {
            _titleTextView = null;
            _categoryTextView = null;
            _providersRecyclerView = null;
            _changeCountryTextView = null;
            _changeCountryImageView = null;
            _selectCountryDropDownImageView = null;
            _changeCountryView = null;
            _noBillersFoundLinearLayout = null;
            _noBillersFoundTextView = null;
            _noBillersFoundInstructionsTextView = null;
            _providersNestedScrollView = null;
            _providersProgressBar = null;

            base.Cleanup();
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The list's layout manager and spacing are configured here; an adapter is attached
            // later, on each Providers change.
            SetupProvidersRecyclerView();

            _titleTextView.SetText(LocalizationHelpers.GetString("BillPayments_SelectProvider_Title"));
            _selectCountryDropDownImageView?.SetImageResourceEx(this, Resource.Drawable.arrow_down);
            _noBillersFoundTextView.SetText(LocalizationHelpers.GetString("BillPayments_NoBillersFound"));
            _noBillersFoundInstructionsTextView.SetText(LocalizationHelpers.GetString("BillPayments_NoBillersFound_Instructions"));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.Providers):
                    UpdateProviders();
                    break;

                case nameof(ViewModel.CategoryName):
                    // The category name is shown as given, with no localization applied.
                    _categoryTextView?.SetText(ViewModel.CategoryName);
                    break;

                case nameof(ViewModel.Country):
                    UpdateCountry();
                    break;

                case nameof(ViewModel.IsBusy):
                    SetProgressBarVisibility();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The handler is attached only when the view exists; UnsubscribeFromViewEvents makes
            // the same null check, so it detaches exactly what was attached.
            if (_changeCountryView != null)
            {
                _changeCountryView.Click += OnChangeCountryViewClick;
            }
        }

        /// <summary>
        /// Detaching runs before the base call, the reverse of the order used when subscribing.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            if (_changeCountryView != null)
            {
                _changeCountryView.Click -= OnChangeCountryViewClick;
            }

            base.UnsubscribeFromViewEvents();
        }

        private void UpdateCountry()
        {
            // The three-letter code is compared without regard to case. "ARE" is shown as "UAE",
            // any other code is shown as it is, and a missing country passes null to SetText.
            if (ViewModel?.Country?.Code3?.EqualsCI("ARE") == true)
            {
                _changeCountryTextView?.SetText("UAE");
            }
            else
            {
                _changeCountryTextView?.SetText(ViewModel?.Country?.Code3);
            }

            // The flag is looked up by the two-letter code, while the label uses the three-letter
            // code.
            var flagResource = ResourceHelpers.GetCountryFlagResourceId(this, ViewModel?.Country?.Code2);
            _changeCountryImageView?.SetImageResourceEx(this, flagResource);
        }

        private void SetupProvidersRecyclerView()
        {
            _providersRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));

            // Added only once, so repeated setup does not stack the offsets; the layout manager,
            // by contrast, is replaced on every call.
            if (_amountsItemDecoration == null)
            {
                _amountsItemDecoration = new OffsetDecorator(this, 3);
                _providersRecyclerView?.AddItemDecoration(_amountsItemDecoration);
            }
        }

        private void OnChangeCountryViewClick(object sender, EventArgs e)
        {
            // The command is not awaited; its failures go to the view model's ErrorHandler.
            ViewModel?.ChangeCountryAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateProviders()
        {
            if (_providersRecyclerView != null)
            {
                // Each Providers change builds a new adapter instead of updating the old one; the
                // selection command is passed along with the list.
                var adapter = new SelectProviderAdapter(this);
                adapter.SetData(ViewModel?.Providers, ViewModel?.SelectProviderAsyncCommand);
                _providersRecyclerView.SetAdapter(adapter);
            }

            // A null or empty Providers list counts as no items, which hides the list's scroll
            // container and shows the no-billers message.
            var hasItems = ViewModel?.Providers?.Any() ?? false;
            _providersNestedScrollView?.SetVisible(hasItems);
            _noBillersFoundLinearLayout?.SetVisible(!hasItems);
        }

        private void SetProgressBarVisibility()
        {
            // When the view model is missing or IsBusy is null, the progress bar is hidden.
            _providersProgressBar.SetVisible(ViewModel?.IsBusy ?? false);
        }
        #endregion Methods
    }
}
