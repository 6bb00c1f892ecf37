/*
 * Lets the user choose one of the view model Biller's products, shown in one of two layouts on a
 * single RecyclerView. When Biller changes, UpdateProducts checks ProductDisplayType. A package
 * biller gets a vertical list with SelectPackagesAdapter. Any other biller, or none, gets a
 * four-column amount grid with SelectAmountAdapter, whose cell width comes from the screen width.
 * Both adapters receive SelectPackageAsyncCommand for a selection, and both paths refresh the
 * provider name and logo. The nickname or current-balance row is updated only on the grid path,
 * and IsBusy changes show or hide the progress view.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.MobileRecharge.LocalRecharge;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.BillPayments;

namespace BelteZo.Droid.Core.BillPayments
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BillPaymentsPackagesActivity : ActivityBase<BillPaymentsPackagesViewModel>
    {
        #region Private Members
        private RecyclerView _creditsRecyclerView;
        /// <summary>
        /// Kept so the spacing decoration is added only once, however many times Biller changes.
        /// </summary>
        private GridSpacingItemDecoration _amountsItemDecoration;

        /// <summary>
        /// Also the divisor in CalculateCellSize, so the column count and cell width stay in step.
        /// </summary>
        private const int AmountsGridSpanCount = 4;
        /// <summary>
        /// Given in dp; CalculateCellSize converts it to pixels before using it.
        /// </summary>
        private const int AmountsGridCellSpacing = 10;

        private TextView _selectAmountTextView;

        private TextView _nickNameOrCurrentBalanceTextView;
        private TextView _nickNameOrCurrentBalanceValueTextView;

        private TextView _providerNameTextView;
        private AppCompatImageView _providerImageView;

        private ElriFen _packagesProgressBar;

        /// <summary>
        /// Kept for the same reason as the grid decoration: it is added to the list only once.
        /// </summary>
        private OffsetDecorator _offsetDecorator;
        private LinearLayout _nickNameOrCurrentBalanceLinearLayout;
        #endregion

        #region Base Implementation
        protected override int LayoutId => Resource.Layout.BillPaymentsPackages;

        protected override int StatusBarColorResourceId => Resource.Color.Accent;

        protected override int NavigationColorResourceId => Resource.Color.Accent;

        protected override string MainMenuItem => "/billpayments";

        public BillPaymentsPackagesActivity()
        {
        }

        public BillPaymentsPackagesActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _providerNameTextView = FindViewById<TextView>(Resource.Id.business_name_text_view);
            _providerImageView = FindViewById<AppCompatImageView>(Resource.Id.business_appCompatImageView);
            _creditsRecyclerView = FindViewById<RecyclerView>(Resource.Id.creditsRecyclerView);
            _selectAmountTextView = FindViewById<TextView>(Resource.Id.select_amount_textview);

            _nickNameOrCurrentBalanceTextView = FindViewById<TextView>(Resource.Id.current_balance_textview);
            _nickNameOrCurrentBalanceLinearLayout =
                FindViewById<LinearLayout>(Resource.Id.current_balance_linearLayout);

            _nickNameOrCurrentBalanceValueTextView =
                FindViewById<TextView>(Resource.Id.current_balance_value_textview);

            _packagesProgressBar = FindViewById<ElriFen>(Resource.Id.packagesProgressBar);
        }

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

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("Next"));
            UIHelpers.SetText(_selectAmountTextView, LocalizationHelpers.GetString("MobileRecharge_Details_SelectAmount"));
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Each Biller change rebuilds the layout manager and the adapter from scratch.
            if (propertyName == nameof(ViewModel.Biller))
                UpdateProducts();

            if (propertyName == nameof(ViewModel.IsBusy))
                SetProgressBarVisibility();
        }
        #endregion

        #region Private Helpers
        private void UpdateProducts()
        {
            // A null Biller takes the grid path.
            if (ViewModel?.Biller is {} && ViewModel.Biller.ProductDisplayType.EqualsCI(BillerProductType.Package))
            {
                SetupPackagesRecyclerView();
                UpdatePackages();
            }
            else
            {
                SetupTopupRecyclerView();
                UpdateCredits();
            }
        }

        private void SetupTopupRecyclerView()
        {
            UIHelpers.SetText(_selectAmountTextView, LocalizationHelpers.GetString("MobileRecharge_Details_SelectAmount"));
            // Without the recycler view, the grid path stops here, before the provider details and
            // the balance row are updated.
            if (_creditsRecyclerView == null)
                return;

            // A new layout manager replaces whatever the previous Biller left in place.
            var amountsGridLayoutManager = new GridLayoutManager(this, AmountsGridSpanCount, LinearLayoutManager.Vertical, false);
            _creditsRecyclerView.SetLayoutManager(amountsGridLayoutManager);

            if (_amountsItemDecoration is null)
            {
                _amountsItemDecoration = new GridSpacingItemDecoration(this, AmountsGridSpanCount, AmountsGridCellSpacing, false);
                _creditsRecyclerView.AddItemDecoration(_amountsItemDecoration);
            }

            UpdateProviderDetails();
            UpdateNickNameOrCurrentBalance();
        }

        private void SetupPackagesRecyclerView()
        {
            UIHelpers.SetText(_selectAmountTextView, LocalizationHelpers.GetString("BillPayments_SelectPackage"));
            // Single-column vertical list for package products.
            var packagesLayoutManager = new LinearLayoutManager(this);
            _creditsRecyclerView.SetLayoutManager(packagesLayoutManager);
            if(_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(this, 3);
                _creditsRecyclerView.AddItemDecoration(_offsetDecorator);
            }
            
            UpdateProviderDetails();
        }

        private void UpdateCredits()
        {
            if (_creditsRecyclerView == null)
                return;

            // The adapter gets a freshly computed cell size each time, measured against the
            // current display and the recycler view's margins.
            var adapter = new SelectAmountAdapter(this, CalculateCellSize());
            // Products is read through Biller with a null check, so a missing biller passes no
            // products.
            adapter.SetData(ViewModel?.Biller?.Products, ViewModel?.SelectPackageAsyncCommand);
            _creditsRecyclerView.SetAdapter(adapter);
        }
        
        private void UpdatePackages()
        {
            if (_creditsRecyclerView == null)
                return;

            // Unlike the grid adapter, this one is built without a cell size.
            var adapter = new SelectPackagesAdapter(this);
            adapter.SetData(ViewModel?.Biller.Products, ViewModel?.SelectPackageAsyncCommand);
            _creditsRecyclerView.SetAdapter(adapter);
        }

        private void SetProgressBarVisibility()
        {
            // Passes IsBusy as a nullable value, so a missing view model passes null rather than
            // false.
            _packagesProgressBar?.Show(ViewModel?.IsBusy);
        }

        private void UpdateProviderDetails()
        {
            if (_providerImageView != null)
            {
                // A blank or missing logo URL falls back to the bundled drawable.
                if(!string.IsNullOrWhiteSpace(ViewModel?.Biller?.ProviderLogoUrl))
                    ImageHelpers.SetImageResourceEx(_providerImageView, this, ViewModel?.Biller?.ProviderLogoUrl, ImageUrlTypes.Url);
                else
                    ImageHelpers.SetImageResourceEx(_providerImageView, this, Resource.Drawable.c3_logo);
            }
            
            if (_providerNameTextView is { })
                UIHelpers.SetText(_providerNameTextView, ViewModel?.Biller?.ProviderName);
        }
        
        /// <summary>
        /// Computes the pixel width of one grid cell: the display width minus the recycler view's
        /// horizontal margins, its left padding and the three gaps between four columns, divided by
        /// the column count.
        /// </summary>
        private int CalculateCellSize()
        {
            var displaySize = DisplayHelpers.GetDisplaySize(this);
            int spaceSize = displaySize.Width;

            // The cast requires the recycler view's parent to supply LinearLayout params; any
            // other params type throws InvalidCastException.
            var layoutParams = (LinearLayout.LayoutParams)_creditsRecyclerView.LayoutParameters;
            var totalMargin = layoutParams.LeftMargin + layoutParams.RightMargin;
            var paddingSize = _creditsRecyclerView.PaddingLeft;
            var totalMarginAndPadding = totalMargin + paddingSize;

            // The spacing constant passes through a dp-to-pixel conversion before it is subtracted
            // as a pixel width. Integer division then drops any remainder.
            var spacingBetweenItems = DisplayHelpers.ConvertDpToPixelsByXdpi(this, AmountsGridCellSpacing);
            // Example: a width of 1080, margins of 16 + 16 and a left padding of 8 give 40. If the
            // spacing converts to 27 px, the three gaps take 81, and (1080 − 40 − 81) / 4 = 959 /
            // 4 = 239 after truncation.
            return (spaceSize - totalMarginAndPadding - spacingBetweenItems * 3) / AmountsGridSpanCount;
        }
        
        private void UpdateNickNameOrCurrentBalance()
        {
            // Hidden first, so a biller matching neither provider code leaves the row hidden.
            UIHelpers.SetVisible(_nickNameOrCurrentBalanceLinearLayout, false, false);

            // The first provider code shows a nickname label with the biller's NickName.
            if (ViewModel?.Biller is not null && ViewModel.Biller.ProviderCode.EqualsCI("784000000000014"))
            {
                if (_nickNameOrCurrentBalanceTextView is not null)
                    UIHelpers.SetText(_nickNameOrCurrentBalanceTextView,
                        LocalizationHelpers.GetString("MoneyTransferSummary_Nickname"));
                
                if (_nickNameOrCurrentBalanceValueTextView is not null)
                    UIHelpers.SetText(_nickNameOrCurrentBalanceValueTextView, ViewModel?.Biller.NickName);

                UIHelpers.SetVisible(_nickNameOrCurrentBalanceLinearLayout, true, false);
            }
            else if (ViewModel?.Biller is not null && ViewModel.Biller.ProviderCode.EqualsCI("784000000000011"))
            {
                if (ViewModel?.Biller?.ProviderBalanceAmount is not null)
                {
                    // The localized format string receives the provider name as its first
                    // argument.
                    var currentBalanceText = string.Format(LocalizationHelpers.GetString("BillPayments_CurrentBalance"),
                        ViewModel.Biller.ProviderName);

                    if (_nickNameOrCurrentBalanceTextView is not null)
                        UIHelpers.SetText(_nickNameOrCurrentBalanceTextView,
                            currentBalanceText);

                    // The amount and currency are formatted together, with an empty currency when
                    // none is set.
                    var formattedBalance = ViewModel?.Biller?.ProviderBalanceAmount is {}
                        ? CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(ViewModel.Biller.ProviderBalanceAmount.Amount,
                            0, ViewModel.Biller.ProviderBalanceAmount?.Currency ?? string.Empty) : null;

                    if (_nickNameOrCurrentBalanceValueTextView is not null)
                        UIHelpers.SetText(_nickNameOrCurrentBalanceValueTextView,
                            formattedBalance);

                    UIHelpers.SetVisible(_nickNameOrCurrentBalanceLinearLayout, true, false);
                }
            }
        }
        #endregion
    }
}
