/*
 * Shows the confirmation screen after a BNPL order is placed, using the MarketOrder stored in the
 * shared navigation parameters. SetupControls first sets the fixed texts and icons and hides the
 * delivery-address block. It then calls UpdateOrderDetails, which fills in the order number,
 * product name and image, the delivery date, the price and the monthly installment. Most of these
 * values are built as styled spans joined with SpannableHelpers.Concat. The address block, which
 * is the label, the separator and the address text, is shown together only when the order's full
 * address is not blank.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.BNPL;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.BNPL;
using Spinner = Android.Widget.Spinner;

namespace BelteZo.Droid.Core.BNPL
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BNPLOrderSuccessfulActivity : ActivityBase<BNPLOrderSuccessfulViewModel>
    {
        /// <summary>
        /// Bold is used for dates, prices and amounts; the medium weight below is used only for the
        /// "free delivery" label.
        /// </summary>
        private const int DefaultFontResourceId = Resource.Font.montserrat_bold;
        private const int AlternateFontResourceId = Resource.Font.montserrat_medium;

        private TextView _orderPlacedTextView;
        private TextView _orderIDTextView;
        private TextView _freeDeliveryTextView;
        private TextView _customerServiceTextView;
        private TextView _orderDetailsTextView;

        private TextView _phonenameTextView;
        private TextView _priceTextView;
        private TextView _installmentTextView;
        private TextView _deliveryAddressTextView;
        private TextView _addressTextView;

        private AppCompatImageView _successImageView;
        private AppCompatImageView _infoImageView;
        private AppCompatImageView _phoneImageView;

        private View _separatorView;




        protected override int LayoutId
            => Resource.Layout.BNPL_OrderSuccessfulLayout;

        protected override int StatusBarColorResourceId
            => Resource.Color.white;

        protected override void FindControls()
        {
            base.FindControls();

            _orderPlacedTextView = FindViewById<TextView>(Resource.Id.OrderPlacedTextView);
            _orderIDTextView = FindViewById<TextView>(Resource.Id.OrderIDTextView);
            _freeDeliveryTextView = FindViewById<TextView>(Resource.Id.FreeDeliveryTextView);
            _customerServiceTextView = FindViewById<TextView>(Resource.Id.CustomerServiceTextView);
            _orderDetailsTextView = FindViewById<TextView>(Resource.Id.OrderDetailsTextView);

            _phonenameTextView = FindViewById<TextView>(Resource.Id.PhonenameTextView);
            _phoneImageView = FindViewById<AppCompatImageView>(Resource.Id.PhoneImageView);

            _priceTextView = FindViewById<TextView>(Resource.Id.PriceTextView);
            _installmentTextView = FindViewById<TextView>(Resource.Id.InstallmentTextView);

            _deliveryAddressTextView = FindViewById<TextView>(Resource.Id.DeliveryAddressText);
            _addressTextView = FindViewById<TextView>(Resource.Id.AddressText);

            _successImageView = FindViewById<AppCompatImageView>(Resource.Id.SuccessImageView);
            _infoImageView = FindViewById<AppCompatImageView>(Resource.Id.InfoImageView);

            _separatorView = FindViewById<View>(Resource.Id.SeparatorView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The address label, separator and address text start out hidden; UpdateOrderDetails
            // shows all three only if an address exists.
            _deliveryAddressTextView?.SetText(LocalizationHelpers.GetString("BNPL_DeliveryAddressText"));
            UIHelpers.SetVisible(_deliveryAddressTextView, false);
            UIHelpers.SetVisible(_separatorView, false);
            UIHelpers.SetVisible(_addressTextView, false);

            // The phone image set later in UpdateOrderDetails is a placeholder that is replaced at
            // the end of that method by the product's image URL.
            _successImageView?.SetImageResourceEx(this, Resource.Drawable.order_successful);
            _infoImageView?.SetImageResourceEx(this, Resource.Drawable.ic_info_black);

            _orderPlacedTextView?.SetText(LocalizationHelpers.GetString("BNPL_OrderPlacedText"));
            _customerServiceTextView?.SetText(LocalizationHelpers.GetString("BNPL_CustomerServiceText"));
            _orderDetailsTextView?.SetText(LocalizationHelpers.GetString("BNPL_OrderDetails"));
            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("CTA_OkGotIt"));

            UpdateOrderDetails();
        }

        private void UpdateOrderDetails()
        {
            // Product details and the delivery address both hang off the order read from the
            // navigation parameters.
            var order = Models.NavigationServiceParameters.Market.MarketOrder;
            var productDetails = order?.ProductDetails;
            var deliveryAddress = order?.DeliveryAddress;

            // The localized format receives "#" and the order number as two separate arguments.
            _orderIDTextView?.SetText(string.Format(LocalizationHelpers.GetString("BNPL_OrderIDText"), "#", order.OrderNumber));
            _phonenameTextView?.SetText(productDetails.Description);
            _phoneImageView?.SetImageResourceEx(this, Resource.Drawable.phone_image);

            if (_freeDeliveryTextView != null)
            {
                // The trailing space separates the label from the date once the two spans are
                // joined; both spans use size 16.
                var freeDeliveryWithSpace = SpannableHelpers.GetFormattedText(this, AlternateFontResourceId, LocalizationHelpers.GetString("BNPL_FreeDelivery") + " ", Resource.Color.malachite, 16, false);
                // "dd MMM yyyy" gives a two-digit day, an abbreviated month name in the current
                // culture, and a four-digit year.
                var date = SpannableHelpers.GetFormattedText(this, DefaultFontResourceId, order.DeliveryDate.ToString("dd MMM yyyy") ?? "", Resource.Color.malachite, 16, false);

                _freeDeliveryTextView.TextFormatted = SpannableHelpers.Concat(freeDeliveryWithSpace, date);
            }

            if (_priceTextView != null)
            {
                // The price label and its value both use the bold font at size 10, so they read as
                // one line, label first.
                var priceWithColonSpace = SpannableHelpers.GetFormattedText(this, DefaultFontResourceId, LocalizationHelpers.GetString("Price") ?? "", Resource.Color.malachite, 10, false);
                var priceValue = SpannableHelpers.GetFormattedText(this, DefaultFontResourceId, productDetails.Price, Resource.Color.malachite, 10, false);

                _priceTextView.TextFormatted = SpannableHelpers.Concat(priceWithColonSpace, priceValue);
            }

            if (_installmentTextView != null)
            {
                // The amount is shown as the text "AED " followed by InstallmentAmount at size 16.
                // The lower-cased per-month hint after it is smaller, at size 10, and starts with
                // a space.
                var installmentAmount = SpannableHelpers.GetFormattedText(this, DefaultFontResourceId, "AED " + order.InstallmentAmount, Resource.Color.malachite, 16, false);
                var installmentHint = SpannableHelpers.GetFormattedText(this, DefaultFontResourceId, " " + LocalizationHelpers.GetString("ServiceFees_Fee_Iteration_PerMonth").ToLower(), Resource.Color.malachite, 10, false);

                _installmentTextView.TextFormatted = SpannableHelpers.Concat(installmentAmount, installmentHint);
            }

            // A null address or a null result gives an empty string, and whitespace-only text also
            // counts as no address, so a blank block is never shown.
            var addressText = deliveryAddress?.GetFullAddress() ?? string.Empty;
            var hasDeliveryAddress = !string.IsNullOrWhiteSpace(addressText);

            _addressTextView?.SetText(addressText);
            // The three address views are toggled together so that the label and separator never
            // appear without an address.
            UIHelpers.SetVisible(_addressTextView, hasDeliveryAddress);
            UIHelpers.SetVisible(_deliveryAddressTextView, hasDeliveryAddress);
            UIHelpers.SetVisible(_separatorView, hasDeliveryAddress);

            // Replaces the placeholder drawable with the product image loaded from its URL.
            _phoneImageView
                .SetImageResourceEx(this, productDetails?.ImageUrl, ImageUrlTypes.Url);
        }
    }
}
