/*
 * Binds one bundle product from the cell view model into a list cell and sends a tap on the cell
 * to that cell's bundle selection command. FindControls caches the cell's views, SetupControls
 * fills them from the product, and Cleanup drops the cached references before the base cleanup
 * runs. Talk time, when present, takes over the data row and hides validity. The recharge type is
 * read from shared navigation parameters rather than from the product, so one setting restyles the
 * price views of every cell bound while it holds.
 */
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Widget;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.Recharge
{
    /// <summary>
    /// Bundle cell showing description, popularity badge, prices, and either data or talk time.
    /// Local recharges get a centred price layout.
    /// </summary>
    public class MobileRechargeBundleV2ViewHolder : ViewHolderBase<BundleCellViewModel>
    {
        private TextView _descriptionTextView;
        private TextView _mostPopularTextView;
        private TextView _receiveAmountTextView;
        private TextView _sendAmountTextView;
        private TextView _validityValueTextView;
        private TextView _validityTitleTextView;
        private TextView _dataTitleTextView;
        private TextView _dataValueTextView;
        /// <summary>
        /// Looked up by id but used only in the local recharge branch, where it is re-aligned.
        /// </summary>
        private LinearLayout _priceLayout;

        public MobileRechargeBundleV2ViewHolder(View itemView) : base(itemView)
        {
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.mobileRechargeSelect_BundleDescTextView);
            _mostPopularTextView = view.FindViewById<TextView>(Resource.Id.mobileRechargeSelect_MostPopularTextView);
            _receiveAmountTextView = view.FindViewById<TextView>(Resource.Id.mobileRechargeSelect_bundleReceiveAmountTextView);
            _sendAmountTextView = view.FindViewById<TextView>(Resource.Id.mobileRechargeSelect_SendAmountTextView);
            _validityValueTextView = view.FindViewById<TextView>(Resource.Id.mobileRechargeSelect_ValidityValueTextView);
            _validityTitleTextView = view.FindViewById<TextView>(Resource.Id.mobileRechargeSelect_ValidityTextView);
            _dataTitleTextView = view.FindViewById<TextView>(Resource.Id.mobileRechargeSelect_DataTextView);
            _dataValueTextView = view.FindViewById<TextView>(Resource.Id.mobileRechargeSelect_DataValueTextView);
            _priceLayout = view.FindViewById<LinearLayout>(Resource.Id.mobileRechargeSelect_PriceLayout);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // With no product the method returns before any view is touched, so the cell keeps
            // whatever text and visibility its views already had.
            var product = CellViewModel?.Product;
            if (product == null)
            {
                return;
            }

            // The description is trimmed first, so one made only of spaces is hidden rather than
            // shown blank.
            var description = product.Description?.Trim();
            UIHelpers.SetVisible(_descriptionTextView, !string.IsNullOrWhiteSpace(description));
            UIHelpers.SetText(_descriptionTextView, description);

            UIHelpers.SetText(_mostPopularTextView, LocalizationHelpers.GetString("MostPopular"));
            UIHelpers.SetVisible(_mostPopularTextView, product.IsPopular);

            // G29 prints the decimal without trailing zeros, so 10.50 shows as 10.5.
            UIHelpers.SetText(_receiveAmountTextView, $"{product.ReceiveAmount?.Currency} {product.ReceiveAmount?.Amount:G29}");
            // This line puts the amount before the currency, the reverse of the receive line, and
            // formats the amount without G29.
            UIHelpers.SetText(_sendAmountTextView, $"{product.SendAmount?.Amount} {product.SendAmount?.Currency}");

            UIHelpers.SetText(_dataTitleTextView, LocalizationHelpers.GetString("MobileRecharge_Bundles_Data"));
            UIHelpers.SetText(_dataValueTextView, product.Data);

            UIHelpers.SetText(_validityTitleTextView, LocalizationHelpers.GetString("Validity"));
            UIHelpers.SetText(_validityValueTextView, product.Validity);

            // When talk time is present it overwrites the data title and value set above, and
            // validity is then hidden.
            if (!string.IsNullOrWhiteSpace(product.Talktime))
            {
                UIHelpers.SetText(_dataTitleTextView, LocalizationHelpers.GetString("MobileRecharge_Bundles_Talktime"));
                UIHelpers.SetText(_dataValueTextView, product.Talktime);
            }

            // Validity shows only when talk time is blank, so talk time and validity never appear
            // together.
            UIHelpers.SetVisible(_validityTitleTextView, string.IsNullOrWhiteSpace(product.Talktime));
            UIHelpers.SetVisible(_validityValueTextView, string.IsNullOrWhiteSpace(product.Talktime));

            // From here on, only local recharges apply. Both price views must exist, because the
            // code below dereferences them without null checks.
            var rechargeType = NavigationServiceParameters.MobileRecharge.MethodType;
            // This is a static value read at bind time. Any type other than "Local", or a missing
            // price view, leaves the layout above as it is.
            if (!StringsHelpers.EqualsCI(rechargeType, "Local")
                || _receiveAmountTextView == null || _sendAmountTextView == null)
            {
                return;
            }

            _priceLayout?.SetGravity(GravityFlags.CenterHorizontal);
            _receiveAmountTextView.Gravity = GravityFlags.Center;
            _sendAmountTextView.Gravity = GravityFlags.Center;
            // For local recharges both price lines show the send amount: currency in the small
            // view, and the amount in the large view.
            UIHelpers.SetText(_sendAmountTextView, product.SendAmount?.Currency);
            // The receive view now holds the send amount as plain ToString output without G29. A
            // null SendAmount makes the whole expression null.
            UIHelpers.SetText(_receiveAmountTextView, product.SendAmount?.Amount.ToString());
            // This replaces the send view's text style with the bundle send amount style, which
            // pairs with the centring above.
            TextViewCompat.SetTextAppearance(_sendAmountTextView, Resource.Style.MobileRechargeSelect_BundlesSendAmount);

            // The top margin of the send view is cleared, keeping the others. RequestLayout is
            // needed so the changed margins take effect.
            var layoutParams = (ViewGroup.MarginLayoutParams)_sendAmountTextView.LayoutParameters;
            if (layoutParams != null)
            {
                layoutParams.SetMargins(
                    layoutParams.LeftMargin,
                    0,
                    layoutParams.RightMargin,
                    layoutParams.BottomMargin
                );
                _sendAmountTextView.RequestLayout();
            }
        }

        /// <summary>
        /// A tap without a cell view model or a command does nothing.
        /// </summary>
        protected override void OnItemViewClick()
        {
            var cellViewModel = CellViewModel;
            if (cellViewModel == null)
            {
                return;
            }

            var selectBundleCommand = cellViewModel.SelectBundleCommandAsync;
            if (selectBundleCommand == null)
            {
                return;
            }

            // The product of this cell is passed to the command. Unlike the fragments' calls, no
            // error handler is supplied here.
            TaskUtilities.FireAndForgetSafeAsync(selectBundleCommand.ExecuteAsync(CellViewModel?.Product));
        }

        /// <summary>
        /// The cached view references are set to null before the base cleanup runs.
        /// </summary>
        protected override void Cleanup()
        {
            _descriptionTextView = null;
            _receiveAmountTextView = null;
            _validityValueTextView = null;
            _validityTitleTextView = null;
            _dataTitleTextView = null;
            _dataValueTextView = null;
            base.Cleanup();
        }
    }
}
