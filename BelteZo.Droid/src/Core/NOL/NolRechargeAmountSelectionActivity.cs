/*
 * Shows the recharge amounts for the selected beneficiary as a four-column grid and passes the
 * tapped amount to the view model's package-selection command. The view model drives the screen: a
 * change of NolRechargeBeneficiary rebuilds the grid setup, the provider header, the optional
 * name/balance row and a fresh adapter, and a change of IsBusy toggles the progress indicator.
 * FindControls must fill the view fields before those handlers run, because every update reads
 * them. Cleanup nulls the fields, and most updates then return early on the null recycler view.
 * The cell size is worked out from the display width so that four tiles and their gaps fill one
 * row.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.NOL;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.MobileRecharge.LocalRecharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.NOL
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class NolRechargeAmountSelectionActivity : ActivityBase<NolRechargeAmountSelectionViewModel>
    {
        #region Private variables

        private RecyclerView _creditsRecyclerView;
        /// <summary>
        /// Created once and then reused, because adding a new decoration on every beneficiary
        /// change would stack extra spacing between cells.
        /// </summary>
        private GridSpacingItemDecoration _amountsItemDecoration;
        /// <summary>
        /// Column count shared by the GridLayoutManager, the spacing decoration and the cell-width
        /// formula, so all three stay in step.
        /// </summary>
        private const int AmountsGridSpanCount = 4;
        /// <summary>
        /// The gap goes to the decoration as-is, and CalculateCellSize converts it with
        /// ConvertDpToPixelsByXdpi before using it.
        /// </summary>
        private const int AmountsGridCellSpacing = 10;
        private TextView _selectAmountTextView;
        private TextView _nickNameOrCurrentBalanceTextView;
        private TextView _nickNameOrCurrentBalanceValueTextView;
        private TextView _providerNameTextView;
        private AppCompatImageView _providerImageView;
        private ElriFen _packagesProgressBar;
        private LinearLayout _nickNameOrCurrentBalanceLinearLayout;

        #endregion Private variables

        #region Constructors

        public NolRechargeAmountSelectionActivity()
        {
        }

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java peer, and does no setup of
        /// its own.
        /// </summary>
        public NolRechargeAmountSelectionActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion Constructors

        #region Overriden methods

        protected override int LayoutId => Resource.Layout.activity_nol_recharge_amount_selection;

        /// <summary>Override if the children views are being listed</summary>
        protected override void FindControls()
        {
            base.FindControls();

            _providerNameTextView = FindViewById<TextView>(Resource.Id.textview_provider_name);
            _providerImageView = FindViewById<AppCompatImageView>(Resource.Id.image_view_provider_image);
            _creditsRecyclerView = FindViewById<RecyclerView>(Resource.Id.recycler_view_credits);
            _selectAmountTextView = FindViewById<TextView>(Resource.Id.textview_select_amount);
            _nickNameOrCurrentBalanceTextView = FindViewById<TextView>(Resource.Id.textview_nick_name_or_current_balance);
            _nickNameOrCurrentBalanceLinearLayout = FindViewById<LinearLayout>(Resource.Id.layout_nick_name_or_current_balance);
            _nickNameOrCurrentBalanceValueTextView = FindViewById<TextView>(Resource.Id.textview_nick_name_or_current_balance_value);
            _packagesProgressBar = FindViewById<ElriFen>(Resource.Id.progress_bar_amount);
        }

        /// <summary>
        /// Every view that had been identified use of in FindControls should be cleared in this method
        /// </summary>
        protected override void Cleanup()
        {
            _creditsRecyclerView = null;
            _selectAmountTextView = null;
            _packagesProgressBar = null;
            _nickNameOrCurrentBalanceTextView = null;
            _nickNameOrCurrentBalanceValueTextView = null;
            _providerNameTextView = null;
            _providerImageView = null;
            _nickNameOrCurrentBalanceLinearLayout = null;

            base.Cleanup();
        }

        /// <summary>Use this function to setup Views like Buttons, Images, Sliders, etc.</summary>
        protected override void SetupControls()
        {
            base.SetupControls();

            ContinueButton.SetText(LocalizationHelpers.GetString("Next"));
            _selectAmountTextView.SetText(LocalizationHelpers.GetString("MobileRecharge_Details_SelectAmount"));
        }

        protected override int StatusBarColorResourceId => Resource.Color.colorSecondaryDark;
        protected override string MainMenuItem => "/nol";

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only these two property names are handled here, and any other name is left to the
            // base class.
            switch (propertyName)
            {
                // A new beneficiary rebuilds the grid and header from scratch rather than patching
                // the existing views.
                case nameof(ViewModel.NolRechargeBeneficiary):
                    UpdateProducts();
                    break;
                case nameof(ViewModel.IsBusy):
                    SetProgressBarVisibility();
                    break;
            }
        }

        /// <summary>
        /// Updates list of packages and fees
        /// </summary>
        private void UpdateProducts()
        {
            // Layout manager, decoration and header are set up before UpdateCredits attaches the
            // new adapter.
            SetupTopupRecyclerView();
            UpdateCredits();
        }

        /// <summary>
        /// Setup package recycler view
        /// </summary>
        private void SetupTopupRecyclerView()
        {
            // The caption is reset before the null check, so it is updated even when the recycler
            // view has been cleared.
            _selectAmountTextView.SetText(LocalizationHelpers.GetString("MobileRecharge_Details_SelectAmount"));

            if (_creditsRecyclerView == null)
            {
                return;
            }

            // A new grid manager is created on every call and replaces the previous one.
            var gridLayoutManager = new GridLayoutManager(this, AmountsGridSpanCount, GridLayoutManager.Vertical, false);
            _creditsRecyclerView.SetLayoutManager(gridLayoutManager);

            if (_amountsItemDecoration == null)
            {
                _amountsItemDecoration = new GridSpacingItemDecoration(this, AmountsGridSpanCount, AmountsGridCellSpacing,
                    false);
                _creditsRecyclerView.AddItemDecoration(_amountsItemDecoration);
            }

            // Both header updates sit behind the recycler-view null check, so they are also
            // skipped after Cleanup.
            UpdateProviderDetails();
            UpdateNickNameOrCurrentBalance();
        }

        /// <summary>
        /// Updates the list of fees
        /// </summary>
        private void UpdateCredits()
        {
            if (_creditsRecyclerView == null)
            {
                return;
            }

            // A new adapter is built each time with the cell size measured now, and SetData
            // refreshes it before it is attached.
            var adapter = new NolRechargeAmountSelectionAdapter(this, CalculateCellSize());
            adapter.SetData(ViewModel?.NolRechargeBeneficiary.Products, ViewModel?.SelectPackageAsyncCommand);
            _creditsRecyclerView.SetAdapter(adapter);
        }

        private void UpdateNickNameOrCurrentBalance()
        {
            // The row is hidden first, so it stays hidden for every provider code except the one
            // matched below.
            _nickNameOrCurrentBalanceLinearLayout.SetVisible(false, false);

            // The provider code is compared with EqualsCI against a fixed code, and a null view
            // model yields false through the ?? operator.
            if(ViewModel?.NolRechargeBeneficiary.ProviderCode.EqualsCI("784000000000014") ?? false)
            {
                // Interpolation turns a null name or value into empty text, so a missing biller
                // field shows just ":" and a blank value.
                _nickNameOrCurrentBalanceTextView?.SetText($"{ViewModel?.NolRechargeBeneficiary?.BillerField?.Name}:");
                _nickNameOrCurrentBalanceValueTextView?.SetText($"{ViewModel?.NolRechargeBeneficiary?.BillerField?.Value}");
                _nickNameOrCurrentBalanceLinearLayout.SetVisible(true, false);
            }
        }

        /// <summary>
        /// Update and set the visibility for busy indicator
        /// </summary>
        private void SetProgressBarVisibility()
        {
            // IsBusy is passed as a nullable value, so without a view model Show receives null.
            _packagesProgressBar?.Show(ViewModel?.IsBusy);
        }

        private void UpdateProviderDetails()
        {
            if (_providerImageView != null)
            {
                // The logo loads only when there is a non-blank URL; otherwise the image view
                // keeps whatever it showed before.
                if (!string.IsNullOrWhiteSpace(ViewModel?.NolRechargeBeneficiary?.ProviderLogoUrl))
                {
                    _providerImageView.SetImageResourceEx(this, ViewModel?.NolRechargeBeneficiary?.ProviderLogoUrl, ImageUrlTypes.Url);
                }
            }

            _providerNameTextView?.SetText(ViewModel?.NolRechargeBeneficiary?.ProviderName);
        }

        /// <summary>
        /// Calculates the size of individual tile based on width available
        /// </summary>
        /// <returns>The calculated individual tile size</returns>
        private int CalculateCellSize()
        {
            if (_creditsRecyclerView == null)
            {
                // Returning 0 makes the adapter force every tile to zero width and height.
                return 0;
            }

            var displaySize = DisplayHelpers.GetDisplaySize(this);
            var screenWidth = displaySize.Width;

            // The cast requires the recycler view to sit inside a LinearLayout. Its left and right
            // margins plus its left padding are taken off the screen width.
            var creditsRecyclerViewParams = (LinearLayout.LayoutParams)_creditsRecyclerView.LayoutParameters;
            var creditsCellLayoutMargin = creditsRecyclerViewParams.LeftMargin + creditsRecyclerViewParams.RightMargin;
            var creditsCellPadding = creditsCellLayoutMargin + _creditsRecyclerView.PaddingLeft;
            // The spacing constant passes through ConvertDpToPixelsByXdpi before it is subtracted
            // once per gap between columns.
            var cellSpacingPx = DisplayHelpers.ConvertDpToPixelsByXdpi(this, AmountsGridCellSpacing);
            // Integer division truncates the result. For example, with a width of 1080, margins
            // 16+16 and left padding 16 (48 in total), and a spacing that converts to 25 px (75
            // across the 3 gaps), the result is (1080-48-75)/4 = 957/4 = 239.
            return (screenWidth - creditsCellPadding - cellSpacingPx *
                    (AmountsGridSpanCount - 1)) / AmountsGridSpanCount;
        }

        #endregion Overriden methods
    }
}
