/*
 * List row for one BillPaymentProduct, showing its name and a price line. The price line joins two
 * styled spans in one TextView: a regular "Price" label and a bold value made of the amount
 * followed by the currency. A tap runs the selection command with the bound product without
 * awaiting it. Cleanup drops the cached views and the context.
 */
using Android.Content;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.BillPayments;
using View = Android.Views.View;

namespace BelteZo.Droid.Core.BillPayments
{
    public class SelectPackagesViewHolder : ViewHolderBase
    {
        private TextView? _packageName;
        private TextView? _packagePrice;
        private Context? _context;
        private IAsyncCommand<BillPaymentProduct>? _itemSelectedAsyncCommand;

        public SelectPackagesViewHolder(Context? context, View itemView, IAsyncCommand<BillPaymentProduct>? itemSelectedAsyncCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedAsyncCommand;
        }

        protected override void OnItemViewClick()
        {
            // Runs the command with the bound product; when no command was given, nothing happens.
            _itemSelectedAsyncCommand?.ExecuteAsync((BillPaymentProduct)Data).FireAndForgetSafeAsync();
        }

        protected override void FindControls(View? view)
        {
            base.FindControls(view);

            _packageName = view?.FindViewById<TextView>(Resource.Id.package_name_text_view);
            _packagePrice = view?.FindViewById<TextView>(Resource.Id.package_price_text_view);
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            _packageName.ClearText();
            _packagePrice.ClearText();
        }

        protected override void Cleanup()
        {
            _packagePrice = null;
            _packageName = null;
            _context = null;

            base.Cleanup();
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Data of any other type leaves the views as they are.
            if (Data is BillPaymentProduct billPaymentProduct)
            {
                _packageName?.SetText(billPaymentProduct.ProductName);
                _packageName.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.gray_dark_33_color));

                var priceBoldText = SpannableHelpers.GetFormattedText(_context, Resource.Font.BwModelica_Condensed_Regular, LocalizationHelpers.GetString("Price"), Resource.Color.gray_dark_33_color, 12, false);
                // The amount uses its default formatting with no fixed decimals, followed by the
                // currency, e.g. "25 AED".
                var priceValueText = SpannableHelpers.GetFormattedText(_context, Resource.Font.BwModelica_Condensed_Bold, $"{billPaymentProduct.ProductAmount.Amount} {billPaymentProduct.ProductAmount.Currency}", Resource.Color.gray_dark_33_color, 12, false);

                // Joined into one spanned text so both styles share the single price TextView.
                var concatString = SpannableHelpers.Concat(priceBoldText, priceValueText);
                _packagePrice.SetTextFormatted(concatString);
            }
        }
    }
}
