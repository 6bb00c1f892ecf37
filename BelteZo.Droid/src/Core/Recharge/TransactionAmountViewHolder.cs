/*
 * Shows one recharge amount as a selectable tile with the whole-number part of the receive amount
 * and its currency. The tile is styled by the product's State: Selected uses the yellow look,
 * Available uses the grey look, and any other state uses the unavailable look. The three color and
 * background pairs are resolved once in the constructor from the item view's context and reused on
 * every bind. Tapping the tile sends the bound MobileRechargeProduct to the selection command
 * given at construction.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Api.Products;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.Recharge
{
    public class TransactionAmountViewHolder : ViewHolderBase
    {
        #region Controls

        private LinearLayout _backgroundLayout;
        private TextView _amountTextView;
        private TextView _currencyTextView;

        #endregion

        #region Commands

        private IAsyncCommand<MobileRechargeProduct> _itemSelectedAsyncCommand;

        #endregion

        /// <summary>
        /// Unselected and unavailable use the same background drawable. They differ only in text
        /// color.
        /// </summary>
        private Color _selectedTextColor;
        private int _selectedBackgroundResourceId;

        private Color _unselectedTextColor;
        private int _unselectedBackgroundResourceId;

        private Color _unavailableTextColor;
        private int _unavailableBackgroundResourceId;

        public TransactionAmountViewHolder(View itemView, IAsyncCommand<MobileRechargeProduct> itemSelectedCommand) : base(itemView)
        {
            _itemSelectedAsyncCommand = itemSelectedCommand;

            var context = itemView.Context;
            _selectedTextColor = new Color(ContextCompat.GetColor(context, Resource.Color.cbtoB4YellowMedium));
            _selectedBackgroundResourceId = Resource.Drawable.btn_epidemic_readmore_yellow;

            _unselectedTextColor = new Color(ContextCompat.GetColor(context, Resource.Color.cbtextgreypretty));
            _unselectedBackgroundResourceId = Resource.Drawable.btn_rounded_grey;

            _unavailableTextColor = new Color(ContextCompat.GetColor(context, Resource.Color.cbtoB4YellowMediumAlpha50));
            _unavailableBackgroundResourceId = Resource.Drawable.btn_rounded_grey;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _backgroundLayout = view.FindViewById<LinearLayout>(Resource.Id.bgLayout);
            _amountTextView = view.FindViewById<TextView>(Resource.Id.amountTextView);
            _currencyTextView = view.FindViewById<TextView>(Resource.Id.currencyTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is MobileRechargeProduct rechargeProduct)
            {
                var amount = rechargeProduct.ReceiveAmount;
                // Only the IntValue part of the split is shown. Any decimal part returned
                // alongside it is not displayed.
                var intValue = CurrencyHelpers.GetIntAndDecimals(amount.Amount).IntValue;

                _amountTextView?.SetText(intValue);
                _currencyTextView?.SetText(amount.Currency);

                // Starting from the unavailable style means that any state not listed in the
                // switch falls back to the unavailable look.
                var backgroundResourceId = _unavailableBackgroundResourceId;
                var textColor = _unavailableTextColor;
                switch (rechargeProduct.State)
                {
                    case MobileRechargeCreditState.Available:
                        backgroundResourceId = _unselectedBackgroundResourceId;
                        textColor = _unselectedTextColor;
                        break;
                    case MobileRechargeCreditState.Selected:
                        backgroundResourceId = _selectedBackgroundResourceId;
                        textColor = _selectedTextColor;
                        break;
                }

                SetupTextAndBackgroundColors(backgroundResourceId, textColor);
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // The amount is emptied so that a recycled tile does not show the old figure before it
            // is rebound.
            _amountTextView?.ClearText();
        }

        protected override void Cleanup()
        {
            // With the command cleared, taps are ignored because OnItemViewClick checks for null.
            _itemSelectedAsyncCommand = null;

            _amountTextView = null;

            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            var asyncCommand = _itemSelectedAsyncCommand;
            if (asyncCommand == null)
                return;

            // The cast expects Data to hold a MobileRechargeProduct.
            TaskUtilities.FireAndForgetSafeAsync(asyncCommand.ExecuteAsync((MobileRechargeProduct)Data), null);
        }

        private void SetupTextAndBackgroundColors(int backgroundResourceId, Color textColor)
        {
            // If the background layout is missing, neither the background nor the text colors are
            // applied.
            if (_backgroundLayout == null)
                return;

            _backgroundLayout?.SetBackgroundResource(backgroundResourceId);

            _amountTextView?.SetTextColor(textColor);
            _currencyTextView?.SetTextColor(textColor);
        }
    }
}
