/*
 * Fills a vertical grid with ILOE payment options, each cell forced to a width the activity
 * computes and passes to the constructor. SetData swaps in the option list and the selection
 * command and redraws; each view holder receives the command when it is created and keeps it. A
 * tap marks the option as selected and runs the command; the selected look is painted on the next
 * bind, which then clears the flag again, so the highlight lasts for one bind.
 */
using System;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;
using BelteZo.Base.Commands;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BelteZo.Models.ILOE;
using System.Collections.Generic;
using Android.Content;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.ILOE
{
    public class ILOEPaymentOptionsAdapter : RecyclerView.Adapter
    {
        #region Fields

        private IAsyncCommand<ILOEPaymentOption> _selectPaymentOptionAsyncCommand;
        /// <summary>
        /// Width in pixels for every cell, applied in OnCreateViewHolder; height stays as the
        /// layout defines it.
        /// </summary>
        private int _cellSize;
        private Context _context;

        #endregion

        #region Properties

        /// <summary>
        /// Null until SetData runs, which ItemCount reports as zero items.
        /// </summary>
        IReadOnlyList<ILOEPaymentOption> _paymentOptions;

        public override int ItemCount => _paymentOptions?.Count ?? 0;

        #endregion
       
        #region Constructors

        public ILOEPaymentOptionsAdapter(Context context, int cellSize)
        {
            _context = context;
            _cellSize = cellSize;
        }

        /// <summary>
        /// Needed by the Android runtime to wrap an existing Java adapter; this path leaves the
        /// context and cell size unset.
        /// </summary>
        public ILOEPaymentOptionsAdapter(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Override Methods

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the current list are ignored rather than indexed, which guards
            // against a bind arriving after the list shrank.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is ViewHolderBase viewHolder)
                {
                    viewHolder.BindData(_paymentOptions[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating with the parent but without attaching gives the view layout parameters
            // from the RecyclerView, which the next lines then change.
            var itemView = LayoutInflater.From(_context)?.Inflate(BelteZo.Droid.Resource.Layout.ILOE_PaymentOptions_CellView, parent, false);

            var layoutParams = itemView.LayoutParameters;

            // Every cell gets the same fixed width; for example, with a cell size of 503 two cells
            // span 1006 pixels of the row.
            layoutParams.Width = this._cellSize;

            itemView.LayoutParameters = layoutParams;

            // The command current at creation time goes into the holder; a holder created before a
            // later SetData keeps the older command.
            return new ILOEPaymentOptionViewHolder(_context, itemView, _selectPaymentOptionAsyncCommand);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The command is stored before the redraw so any holders created by NotifyDataSetChanged
        /// receive the new command.
        /// </summary>
        public void SetData(IReadOnlyList<ILOEPaymentOption> paymentOptions, IAsyncCommand<ILOEPaymentOption> selectPaymentOptionAsyncCommand)
        {
            _selectPaymentOptionAsyncCommand = selectPaymentOptionAsyncCommand;
            _paymentOptions = paymentOptions;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Only the managed references are dropped on an explicit dispose; the Java side is
        /// released by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _paymentOptions = null;
                _context = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }

    /// <summary>
    /// Binds one payment option to its cell: the option name goes in the duration text, its
    /// description in the price text, and the outline and text colours show whether it is selected.
    /// </summary>
    public class ILOEPaymentOptionViewHolder : ViewHolderBase
    {
        #region Fields

        private Context _context;
        private TextView _durationTextView;
        private TextView _priceTextView;
        private LinearLayout _mainLayout;
        private IAsyncCommand<ILOEPaymentOption> _selectPaymentOptionAsyncCommand;

        #endregion

        #region Constructors
        public ILOEPaymentOptionViewHolder(Context context, View itemView, IAsyncCommand<ILOEPaymentOption> selectPaymentOptionAsyncCommand) : base(itemView)
        {
            _context = context;
            _selectPaymentOptionAsyncCommand = selectPaymentOptionAsyncCommand;
        }

        #endregion
        #region Methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _durationTextView = view.FindViewById<TextView>(Resource.Id.durationTextView);
            _priceTextView = view.FindViewById<TextView>(Resource.Id.priceTextView);
            _mainLayout = view.FindViewById<LinearLayout>(Resource.Id.mainLayout);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            var data = Data as ILOEPaymentOption;

            if (data is not null)
            {
                UIHelpers.SetText(_durationTextView, data.Name);
                UIHelpers.SetText(_priceTextView, data.Description);

                // The selected style is painted once and the flag is reset straight away, so the
                // next bind of this option draws it as unselected unless it was tapped again in
                // between.
                if (data.IsSelected is true)
                {
                    _mainLayout?.SetBackgroundResource(Resource.Drawable.ILOE_BlueSquareOutlineWhiteFill);
                    _priceTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.c3_seperator_01));
                    _durationTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.c3_seperator_01));
                    data.IsSelected = false;
                }
                else
                {
                    _mainLayout?.SetBackgroundResource(Resource.Drawable.ILOE_GreySquareOutlineWhiteFill);
                    _priceTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.c3_text_on_surface_high));
                    _durationTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.c3_text_on_surface_high));
                }
            }
        }

        /// <summary>
        /// The cast assumes Data is an ILOEPaymentOption, as SetData supplies. Setting IsSelected
        /// before the command runs lets the next bind, for example when the activity rebuilds the
        /// adapter, paint this cell as selected.
        /// </summary>
        protected override void OnItemViewClick()
        {
            var paymentOption = (ILOEPaymentOption)Data;

            paymentOption.IsSelected = true;

            // The command runs detached from the click handler, so a slow or failing command does
            // not block the UI thread.
            _selectPaymentOptionAsyncCommand?.ExecuteAsync(paymentOption)
                .FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Empties the text fields so a recycled cell shows no leftover values before new data is
        /// bound.
        /// </summary>
        protected override void ClearControls()
        {
            base.ClearControls();

            if (_durationTextView is not null)
                UIHelpers.ClearText(_durationTextView);

            if (_priceTextView is not null)
                UIHelpers.ClearText(_priceTextView);
        }

        protected override void Cleanup()
        {
            base.Cleanup();

            _selectPaymentOptionAsyncCommand = null;
            _durationTextView = null;
            _priceTextView = null;
        }
        #endregion
    }
}
