/*
 * Binds a list of BillPaymentsOptionType values to RecyclerView rows, inflating each row with the
 * context passed at construction. The list and the selection command arrive together through
 * SetData, which then has every row rebound. Each new view holder is handed the command current
 * when it is created. ItemCount treats a null list as empty, and OnBindViewHolder ignores
 * out-of-range positions and holders of other types.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.BillPayments;

namespace BelteZo.Droid.Core.NOL
{
    public class NolRechargeOptionsAdapter : RecyclerView.Adapter
    {
        #region Private members

        IReadOnlyList<BillPaymentsOptionType> _options;

        Context _context;

        IAsyncCommand<BillPaymentsOptionType> _itemSelectedAsyncCommand;

        #endregion

        #region Constructors

        public NolRechargeOptionsAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// The runtime-wrapping constructor leaves _context null; rows created afterwards get a
        /// null context for inflation and for their holders.
        /// </summary>
        public NolRechargeOptionsAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Before the first SetData the list is null, so the count is 0 and no rows are created.
        /// </summary>
        public override int ItemCount => _options?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (position < 0 || position >= ItemCount)
            {
                return;
            }

            NolRechargeOptionsViewHolder billPaymentsOptionViewHolder = holder as NolRechargeOptionsViewHolder;
            if (billPaymentsOptionViewHolder == null)
            {
                return;
            }

            billPaymentsOptionViewHolder.BindData(_options[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_bill_payments_options, parent, false);

            // The command is given to a holder only here, so holders that already exist keep the
            // command they were built with even after a later SetData passes a new one.
            return new NolRechargeOptionsViewHolder(_context, view, _itemSelectedAsyncCommand);
        }

        #endregion

        #region Methods

        public void SetData(IReadOnlyList<BillPaymentsOptionType> options, IAsyncCommand<BillPaymentsOptionType> selectItemAsyncCommand)
        {
            _options = options;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;
            // Rebinds every visible row; the new list is shown but existing holders are not
            // re-created.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // All three references are dropped on managed disposal, so the adapter must not be
                // used after Dispose.
                _itemSelectedAsyncCommand = null;
                _options = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
