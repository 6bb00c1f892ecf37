/*
 * Binds one BillPaymentProduct into an amount cell. FindControls caches the background layout and
 * two text views. SetupControls writes the formatted amount and the currency, then applies the
 * unselected background and text color. A tap on the item view passes the bound product to the
 * command given at construction. The unselected color and background drawable are resolved once in
 * the constructor from the item view's context, so every bind reuses them. Cleanup drops the
 * command, so taps after it do nothing.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using BelteZo.Base.Commands;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.BillPayments;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.Recharge
{
    public class BillAmountViewHolder : ViewHolderBase
    {
        private LinearLayout _backgroundLayout;
        private TextView _amountTextView;
        private TextView _currencyTextView;
        private IAsyncCommand<BillPaymentProduct> _itemSelectedAsyncCommand;
        private Color _unselectedTextColor;
        private int _unselectedBackgroundResourceId;

        /// <summary>
        /// The command may be null; OnItemViewClick then ignores taps.
        /// </summary>
        public BillAmountViewHolder(View itemView, IAsyncCommand<BillPaymentProduct> itemSelectedCommand) : base(itemView)
        {
            _itemSelectedAsyncCommand = itemSelectedCommand;

            var context = itemView.Context;
            _unselectedTextColor = new Color(ContextCompat.GetColor(context, Resource.Color.colorBody1Text));
            _unselectedBackgroundResourceId = Resource.Drawable.amount_unselected_cell_background;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _backgroundLayout = view.FindViewById<LinearLayout>(Resource.Id.amountCellBackground);
            _amountTextView = view.FindViewById<TextView>(Resource.Id.amountCell_AmountTextView);
            _currencyTextView = view.FindViewById<TextView>(Resource.Id.amountCell_CurrencyTextView);

        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Nothing is written when Data is null or is not a BillPaymentProduct.
            if (Data is BillPaymentProduct product)
            {
                var amount = product.ProductAmount;
                string formattedAmount = CurrencyHelpers.GetFormattedAmountWithDecimals(amount.Amount);
                UIHelpers.SetText(_amountTextView, formattedAmount);
                UIHelpers.SetText(_currencyTextView, amount.Currency);
                // Every bind puts the cell back to the unselected look; this class only ever
                // applies the unselected resources.
                SetupTextAndBackgroundColors(_unselectedBackgroundResourceId, _unselectedTextColor);
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();
            UIHelpers.ClearText(_amountTextView);
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _amountTextView = null;
            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            // Copied to a local so the null check and the call both see the same reference, even
            // if Cleanup clears the field.
            var itemSelectedCommand = _itemSelectedAsyncCommand;
            if (itemSelectedCommand == null)
            {
                return;
            }

            // The command runs without being awaited, and the cast assumes Data holds a
            // BillPaymentProduct.
            TaskUtilities.FireAndForgetSafeAsync(itemSelectedCommand.ExecuteAsync((BillPaymentProduct)Data));
        }

        private void SetupTextAndBackgroundColors(int backgroundResourceId, Color textColor)
        {
            // Without the background layout no colors are applied, even when the text views exist.
            if (_backgroundLayout == null)
            {
                return;
            }

            _backgroundLayout?.SetBackgroundResource(backgroundResourceId);
            _amountTextView?.SetTextColor(textColor);
            _currencyTextView?.SetTextColor(textColor);
        }
    }
}
