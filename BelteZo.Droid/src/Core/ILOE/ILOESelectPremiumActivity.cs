/*
 * Lets the user pick an ILOE premium payment option from a two-column grid and shows an
 * auto-payment note when the monthly option is selected. SetupControls fills the static texts,
 * installs the grid layout manager and builds the first adapter; each later PaymentOptions change
 * on the view model rebuilds the adapter. Cell width comes from the screen width minus the grid's
 * margins, padding and spacing, divided by the span count. The selection command comes from the
 * view model and reaches each cell through the adapter.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.ILOE;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Resource = BelteZo.Droid.Resource;


namespace BelteZo.Droid.Core.ILOE
{
    [Activity(
            ScreenOrientation = ScreenOrientation.Portrait
        )]
    public class ILOESelectPremiumActivity : ActivityBase<ILOESelectPremiumViewModel>
    {
        #region Constants

        /// <summary>
        /// Number of grid columns; CalculateCellSize divides by the same value, so both must change
        /// together.
        /// </summary>
        private const int _gridSpanCount = 2;
        /// <summary>
        /// Spacing in dp left between the two columns, turned into pixels when the cell width is
        /// computed.
        /// </summary>
        private const int _gridCellSpacing = 16;

        #endregion

        #region Fields

        private AppCompatImageView _dubaiInsuranceHeaderImageView;
        private TextView _policyDescriptionTextView;
        private TextView _selectPremiumTextView;
        private RecyclerView _premiumRecyclerView;
        private TextView _autoPaymentTextView;
        private TextView _autoPaymentSubTitleTextView;

        private LinearLayout _autoPaymentLayout;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.ILOE_SelectPremium_Activity;
        protected override int NavigationColorResourceId => Resource.Color.c3_primary_500;
        protected override int StatusBarColorResourceId => Resource.Color.c3_primary_500;

        #endregion

        #region Override Methods

        protected override void SetupControls()
        {
            base.SetupControls();

            UIHelpers.SetText(_policyDescriptionTextView, LocalizationHelpers.GetString("ILOE_Card_SelectPremiumSubtitle"));
            UIHelpers.SetText(_selectPremiumTextView, LocalizationHelpers.GetString("ILOE_SelectPremium"));

            UIHelpers.SetText(_autoPaymentTextView, LocalizationHelpers.GetString("ILOE_SelectPremium_AutoPayment_Title"));
            UIHelpers.SetText(_autoPaymentSubTitleTextView, LocalizationHelpers.GetString("ILOE_SelectPremium_AutoPayment_Subtitle"));

            // The layout manager must exist before the adapter is set, so the setup step comes
            // first.
            SetupPaymentOptionsRecyclerView();
            UpdatePaymentOptionsRecyclerView();
        }

        protected override void FindControls()
        {
            base.FindControls();

            _dubaiInsuranceHeaderImageView = FindViewById<AppCompatImageView>(Resource.Id.dubaiInsuranceImageView);
            _policyDescriptionTextView = FindViewById<TextView>(Resource.Id.policyDescriptionTextView);
            _selectPremiumTextView = FindViewById<TextView>(Resource.Id.selectPremiumTextView);
            _premiumRecyclerView = FindViewById<RecyclerView>(Resource.Id.premiumRecyclerView);

            _autoPaymentLayout = FindViewById<LinearLayout>(Resource.Id.autoPaymentLayout);

            _autoPaymentTextView = FindViewById<TextView>(Resource.Id.autoPaymentTextView);
            _autoPaymentSubTitleTextView = FindViewById<TextView>(Resource.Id.autoPaymentSubTitle);
        }

        /// <summary>
        /// Control references are dropped before the base cleanup runs.
        /// </summary>
        protected override void Cleanup()
        {
            
            _dubaiInsuranceHeaderImageView = null;
            _policyDescriptionTextView = null;
            _selectPremiumTextView = null;
            _premiumRecyclerView = null;
            _autoPaymentLayout = null;
            _autoPaymentSubTitleTextView = null;
            _autoPaymentTextView = null;

            base.Cleanup();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // The adapter is rebuilt whenever the option list changes, not only when the
                // activity first loads.
                case nameof(ViewModel.PaymentOptions):
                {
                    UpdatePaymentOptionsRecyclerView();
                } break;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Does nothing if the grid is not found in the layout, which matches the null check in
        /// UpdatePaymentOptionsRecyclerView.
        /// </summary>
        private void SetupPaymentOptionsRecyclerView()
        {
            if (_premiumRecyclerView is null)
                return;

            var layoutManager = new GridLayoutManager(this, _gridSpanCount, GridLayoutManager.Vertical, false);
            _premiumRecyclerView.SetLayoutManager(layoutManager);
        }

        /// <summary>
        /// Works in pixels with integer division. For example, with a 1080-pixel screen, 16-pixel
        /// left and right margins, no padding, and spacing that converts to 42 pixels, the result
        /// is (1080 - 32 - 0 - 42) / 2 = 503. The cast on the layout parameters assumes the grid
        /// sits directly inside a ConstraintLayout; any other parent throws an
        /// InvalidCastException.
        /// </summary>
        private int CalculateCellSize()
        {
            var size = DisplayHelpers.GetDisplaySize(this);

            var screenWidth = size.Width;
            var ctlp = (AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams)_premiumRecyclerView.LayoutParameters;
            var ctLeftMargin = ctlp.LeftMargin;
            var ctRightMargin = ctlp.RightMargin;
            var ctMarginSize = ctLeftMargin + ctRightMargin;

            var rvPadding = _premiumRecyclerView.PaddingLeft + _premiumRecyclerView.PaddingRight;
            var totalSizeOccupiedByMarginsAndPadding = ctMarginSize + rvPadding;
            var cellSpacingPixels = DisplayHelpers.ConvertDpToPixelsByXdpi(this, _gridCellSpacing);

            return (screenWidth - totalSizeOccupiedByMarginsAndPadding - cellSpacingPixels) / _gridSpanCount;
        }

        private void UpdatePaymentOptionsRecyclerView()
        {
            // Nothing is built until both the grid and the option list exist, so an early call
            // before the view model loads its options is harmless.
            if (_premiumRecyclerView == null || ViewModel?.PaymentOptions == null)
                return;


            var paymentOptions = ViewModel?.PaymentOptions;
            // The monthly option is matched case-insensitively on PaymentMode; when the lookup
            // gives null, the auto-payment row keeps whatever visibility it had.
            var paymentOption = paymentOptions is null ? null : EnumerableHelpers.First(paymentOptions, x => StringsHelpers.EqualsCI(x.PaymentMode, "Monthly"));
            if (paymentOption is not null)
            {
                // IsSelected is read here before the new adapter binds its cells, because binding
                // a selected cell resets the flag to false.
                _autoPaymentLayout.Visibility = paymentOption.IsSelected ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            }
            

            // A fresh adapter is created on each update, so the cell width is recomputed against
            // the current screen size.
            var adapter = new ILOEPaymentOptionsAdapter(this,CalculateCellSize());
            adapter.SetData(ViewModel?.PaymentOptions, ViewModel?.SelectPaymentOptionAsyncCommand);

            _premiumRecyclerView.SetAdapter(adapter);
        }

        #endregion
    }
}
