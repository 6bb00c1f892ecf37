/*
 * Binds a list of bill payment products to square grid tiles that show amount and currency, and
 * runs a selection command when a tile is tapped. The adapter keeps the product list, the command
 * and a fixed cell size from its creator. SetData replaces the list and command and redraws every
 * item. Each holder receives the command that is current when the holder is created and sizes its
 * inflated view to the cell size. The view holder draws each tile in the unselected colors, and on
 * click it passes its bound product to the command without awaiting it.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.BillPayments;
using BelteZo.Models.Api;
using AndroidX.Core.Content;

// ReSharper disable ConstantNullCoalescingCondition

namespace BelteZo.Droid.Core.NOL
{
    /// <summary>
    /// Adapter for NOL package view
    /// </summary>
    public class NolRechargeAmountSelectionAdapter : RecyclerView.Adapter
    {
        #region Private variables

        private IAsyncCommand<BillPaymentProduct> _itemSelectedAsyncCommand;
        private IReadOnlyList<BillPaymentProduct> _amounts;

        /// <summary>
        /// Fixed at construction; each tile is made exactly this many pixels wide and high.
        /// </summary>
        private readonly int _cellSize;
        private Context _context;

        #endregion Private variables

        #region Constructors

        public NolRechargeAmountSelectionAdapter(Context context, int cellSize)
        {
            _context = context;
            _cellSize = cellSize;
        }

        /// <summary>
        /// Runtime constructor for wrapping an existing Java peer; it leaves the context, cell size
        /// and data unset.
        /// </summary>
        public NolRechargeAmountSelectionAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Zero before SetData, after a null list, or after Dispose, so the grid shows no tiles in
        /// those cases.
        /// </summary>
        public override int ItemCount => _amounts?.Count ?? 0;

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Called to bind the Holders
        /// </summary>
        /// <param name="holder">Holder instance</param>
        /// <param name="position">Item position</param>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the current list are ignored rather than used to index past its
            // end.
            if (position < 0 || position >= ItemCount)
            {
                return;
            }

            // Holders of any other type are left unbound.
            if (holder is NolRechargeAmountSelectionViewHolder viewHolder)
            {
                viewHolder.BindData(_amounts[position]);
            }
        }

        /// <summary>
        /// Creates and returns new Holder
        /// </summary>
        /// <param name="parent">Parent instance</param>
        /// <param name="viewType">View type</param>
        /// <returns>New created and initialized holder</returns>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated with the parent so the layout params fit the grid, but not attached,
            // because the RecyclerView adds the view itself.
            var view = LayoutInflater
                .From(_context)
                ?.Inflate(Resource.Layout.item_prepaid_fee, parent, false);

            // Overrides whatever size the layout declares and forces a square; a cell size of 0
            // collapses the tile.
            var layoutParams = view.LayoutParameters;
            layoutParams.Height = _cellSize;
            layoutParams.Width = _cellSize;
            view.LayoutParameters = layoutParams;


            // The command is captured at this point, so a later SetData with a different command
            // does not reach holders that already exist.
            return new NolRechargeAmountSelectionViewHolder(view, _itemSelectedAsyncCommand);
        }

        /// <summary>Sets main data</summary>
        /// <param name="amounts">Credit list</param>
        /// <param name="selectItemAsyncCommand">Select credit command</param>
        public void SetData(IReadOnlyList<BillPaymentProduct> amounts,
            IAsyncCommand<BillPaymentProduct> selectItemAsyncCommand)
        {
            _amounts = amounts;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            // Every item is redrawn, because the whole list may have changed.
            NotifyDataSetChanged();
        }

        #endregion Public methods

        #region Cleanup

        protected override void Dispose(bool disposing)
        {
            // References are released only on explicit disposal; the finalizer path goes straight
            // to base.
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _amounts = null;
                _context = null;
            }

            base.Dispose(disposing);
        }

        #endregion Cleanup
    }

    /// <summary>ViewHolder implementation for NOL packages</summary>
    public class NolRechargeAmountSelectionViewHolder : ViewHolderBase
    {
        #region Private variables

        private LinearLayout _backgroundLayout;
        private TextView _amountTextView;
        private TextView _currencyTextView;
        /// <summary>
        /// The unselected color and background are resolved once per holder in the constructor,
        /// using the item view's context.
        /// </summary>
        private Color _unselectedTextColor;
        private int _unselectedBackgroundResourceId;

        private IAsyncCommand<BillPaymentProduct> _itemSelectedAsyncCommand;

        #endregion Private variables

        #region Constructors

        public NolRechargeAmountSelectionViewHolder(View itemView,
                    IAsyncCommand<BillPaymentProduct> itemSelectedCommand)
            : base(itemView)
        {
            _itemSelectedAsyncCommand = itemSelectedCommand;

            var context = itemView.Context;
            _unselectedTextColor = new Color(ContextCompat.GetColor(context, Resource.Color.dark_blustery_grey));
            _unselectedBackgroundResourceId = Resource.Drawable.background_solid_whiteish_grey_rounded_corners;
        }

        #endregion Constructors

        #region Public methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _backgroundLayout = view.FindViewById<LinearLayout>(Resource.Id.layout_fee_parent);
            _amountTextView = view.FindViewById<TextView>(Resource.Id.textview_fee_credit);
            _currencyTextView = view.FindViewById<TextView>(Resource.Id.textview_fee_currency);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Without a bound product the method stops before setting any text or colors.
            if (Data is not BillPaymentProduct product)
            {
                return;
            }

            var amount = product.ProductAmount;
            // The amount is formatted with GetFormattedAmountWithDecimals, and the currency is
            // shown in its own text view.
            var formattedAmount = amount.Amount.GetFormattedAmountWithDecimals();
            _amountTextView?.SetText(formattedAmount);
            _currencyTextView?.SetText($"{amount.Currency}");

            // Every tile is drawn in the unselected style; no selected state is ever applied here.
            SetupTextAndBackgroundColors(_unselectedBackgroundResourceId, _unselectedTextColor);
        }

        protected override void ClearControls()
        {
            base.ClearControls();
            // Only the amount text is cleared; the currency text stays until the next bind
            // overwrites it.
            _amountTextView?.ClearText();
        }

        #endregion Public methods

        #region Private methods

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _amountTextView = null;
            
            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            // Data is cast directly, so it must hold a product when the tile is tapped. The task
            // goes to FireAndForgetSafeAsync instead of being awaited, so the click handler
            // returns at once, and with no command nothing happens.
            _itemSelectedAsyncCommand?.ExecuteAsync((BillPaymentProduct)Data).FireAndForgetSafeAsync();
        }

        private void SetupTextAndBackgroundColors(int backgroundResourceId, Color textColor)
        {
            // Without the background layout, the text colors are not applied either.
            if (_backgroundLayout == null)
            {
                return;
            }

            _backgroundLayout?.SetBackgroundResource(backgroundResourceId);
            _amountTextView?.SetTextColor(textColor);
            _currencyTextView?.SetTextColor(textColor);
        }

        #endregion Private methods
    }
}
