/*
 * Renders one bundle or credit product from a BundleCellViewModel as an expandable card. The name
 * is always visible. The description, validity, price, select button and "most popular" label are
 * shown or hidden by ExpandItemCell according to IsExpanded and the product type. Tapping the card
 * runs the view model's ExpandCellAsyncCommand. The resulting IsExpanded change comes back through
 * OnViewModelPropertyChanged, which reapplies visibility. SetupControls fills in all texts and
 * then calls ExpandItemCell, so a recycled holder starts out matching the current state. The
 * select button's click handler is attached and detached in the subscribe and unsubscribe hooks,
 * and passes the product to SelectBundleCommandAsync.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Recharge
{
    public class MobileRechargeBundleViewHolder : ViewHolderBase<BundleCellViewModel>
    {
        #region Controls

        private TextView _dataBundleNameTextView;
        private AppCompatImageView _expandImageView;
        private TextView _dataBundleDescriptionTextView;
        private TextView _dataBundlePriceTextView;
        private ButtonWithSpinner _selectBundleButton;
        private TextView _dataBundleValidityTextView;

        private TextView _mostPopularTextView;

        #endregion

        /// <summary>
        /// This field is not readonly because Cleanup clears it.
        /// </summary>
        private Context _context;

        public MobileRechargeBundleViewHolder(Context context, View itemView) : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _dataBundleNameTextView = view.FindViewById<TextView>(Resource.Id.dataBundleNameTextView);
            _expandImageView = view.FindViewById<AppCompatImageView>(Resource.Id.btnShowDetailsImageView);
            _dataBundleDescriptionTextView = view.FindViewById<TextView>(Resource.Id.dataBundleDescriptionTextView);
            _dataBundlePriceTextView = view.FindViewById<TextView>(Resource.Id.dataBundlePriceTextView);
            _selectBundleButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.selectBundleButton);
            _dataBundleValidityTextView = view.FindViewById<TextView>(Resource.Id.dataBundleValidityTextView);

            _mostPopularTextView = view.FindViewById<TextView>(Resource.Id.mostPopularTextView);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            if (_selectBundleButton != null)
            {
                _selectBundleButton.Click += OnSelectBundleClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // The handler is removed before the base call, while the button reference is still
            // set.
            if (_selectBundleButton != null)
            {
                _selectBundleButton.Click -= OnSelectBundleClick;
            }
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only IsExpanded triggers a refresh. Other property changes leave the views as they
            // are.
            if (propertyName == nameof(BundleCellViewModel.IsExpanded))
            {
                ExpandItemCell();
            }
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _dataBundleNameTextView.SetText(CellViewModel?.Product?.DisplayName);

            _expandImageView?.SetBackgroundResource(Resource.Drawable.plus);

            // Cleared first so that a recycled cell does not briefly carry the previous bundle's
            // description. The visibility set here is overridden by ExpandItemCell at the end,
            // unless that method returns early.
            _dataBundleDescriptionTextView?.ClearText();
            var description = CellViewModel?.Product?.Description?.Trim();
            _dataBundleDescriptionTextView?.SetVisible(!string.IsNullOrWhiteSpace(description), false);
            _dataBundleDescriptionTextView?.SetText(description); 
            
            var validityPeriodIso = CellViewModel?.Product?.ValidityPeriodIso?.Trim();
            // The text is set even when the validity is blank. Visibility is what decides whether
            // it shows.
            _dataBundleValidityTextView.SetText(LocalizationHelpers.GetString("MobileRecharge_BundleDetails_Validity") + global::BelteZo.Core.Helpers.StringsHelpers.GetFormattedValidityInDays(validityPeriodIso));
            _dataBundleValidityTextView?.SetVisible(!string.IsNullOrWhiteSpace(validityPeriodIso), false);

            // The price is two styled pieces joined together: the localized label, and "amount
            // currency". For example, an Amount of 10 with Currency AED gives "10 AED". If
            // SendAmount is null, the variable part is just a single space.
            var fixedPart = _context.GetFormattedText(Resource.String.mobile_recharge_bundle_item_price_fixed_part, LocalizationHelpers.GetString("MobileRecharge_BundleDetails_Price"),
                Resource.Color.text_grey_immutable, 12);
            var variablePart = _context.GetFormattedText(Resource.String.mobile_recharge_bundle_item_price_variable_part, string.Format("{0} {1}", CellViewModel?.Product?.SendAmount?.Amount, CellViewModel?.Product?.SendAmount?.Currency),
                    Resource.Color.text_grey_immutable, 12);
            var price = SpannableHelpers.Concat(fixedPart, variablePart);

            _mostPopularTextView.SetText(LocalizationHelpers.GetString("MostPopular"));
            _dataBundlePriceTextView.SetTextFormatted(price);

            // This requires non-null CellViewModel, Product and ProductType. A ProductType of
            // "Data" gets the select-bundle label, and any other type gets the select-credit
            // label.
            if (CellViewModel.Product.ProductType.EqualsCI("Data"))
            {
                _selectBundleButton?.SetText(LocalizationHelpers.GetString("MobileRecharge_SelectBundle"));
            }
            else
            {
                _selectBundleButton?.SetText(LocalizationHelpers.GetString("MobileRecharge_SelectCredit"));
            }

            ExpandItemCell();
        }

        protected override void OnItemViewClick()
        {
            // This does not change any views directly. The visual update arrives later, through
            // the IsExpanded property change.
            TaskUtilities.FireAndForgetSafeAsync(CellViewModel.ExpandCellAsyncCommand.ExecuteAsync(), CellViewModel.ErrorHandler);
        }

        private void ExpandItemCell()
        {
            // Without a view model or a country code, visibility is left as SetupControls set it.
            if (CellViewModel == null || CellViewModel.Product?.CountryCode == null)
            {
                return;
            }

            var isExpanded = CellViewModel?.IsExpanded ?? false;

            _expandImageView?.SetBackgroundResource(isExpanded ? Resource.Drawable.minus : Resource.Drawable.plus);

            // The popular label shows only when the product is popular and the card is expanded. A
            // popular product that is collapsed keeps the label hidden.
            _mostPopularTextView.SetVisible((CellViewModel?.Product?.IsPopular ?? false) && isExpanded, false);

            // Both views are hidden first and only "Data" products can show them again. For other
            // products, the description and validity stay hidden even when the card is expanded.
            _dataBundleDescriptionTextView?.SetVisible(false, false);
            _dataBundleValidityTextView?.SetVisible(false, false);

            var validityPeriodIso = CellViewModel?.Product?.ValidityPeriodIso?.Trim();

            if (CellViewModel.Product.ProductType.EqualsCI("Data"))
            {
                _dataBundleDescriptionTextView?.SetVisible(isExpanded, false);
                // A blank validity period keeps the row hidden even when the card is expanded.
                _dataBundleValidityTextView?.SetVisible(isExpanded && !string.IsNullOrWhiteSpace(validityPeriodIso), false);
            }

            _dataBundlePriceTextView?.SetVisible(isExpanded, false);
            _selectBundleButton?.SetVisible(isExpanded, false);
        }

        private void OnSelectBundleClick(object sender, EventArgs e)
        {
            var selectBundleCommand = CellViewModel?.SelectBundleCommandAsync;
            // With no command set on the view model, the click is ignored.
            if (selectBundleCommand == null)
                return;

            TaskUtilities.FireAndForgetSafeAsync(selectBundleCommand.ExecuteAsync(CellViewModel?.Product), null);
        }

        protected override void Cleanup()
        {
            _dataBundleNameTextView = null;
            _expandImageView = null;
            _dataBundleDescriptionTextView = null;
            _dataBundlePriceTextView = null;
            _selectBundleButton = null;
            _dataBundleValidityTextView = null;

            _context = null;

            base.Cleanup();
        }
    }
}
