/*
 * Feeds a RecyclerView with bill payment history cells, each bound through ViewHolderBase and
 * given the selection command. SetData replaces the list and redraws every row. AddBatch appends
 * to the same list and notifies only the inserted range, so the list can grow without rebinding
 * the rows already shown.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Core.Modules.BillPayments;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.BillPayments
{
    public class BillPaymentTransactionsAdapter : RecyclerView.Adapter
    {
        #region Public Properties

        public override int ItemCount => _history?.Count ?? 0;

        #endregion

        #region Private Types

        private IAsyncCommand<BillPaymentCellViewModel> _itemSelectedAsyncCommand;
        private List<BillPaymentCellViewModel> _history;
        private Context _context;

        #endregion

        #region Constructors

        public BillPaymentTransactionsAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java object. It leaves _context
        /// and the data unset, so ItemCount stays 0 until SetData runs.
        /// </summary>
        public BillPaymentTransactionsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Overrides

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the current list are skipped, for example after Dispose has
            // cleared the list.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is ViewHolderBase viewHolderCasted)
                {
                    viewHolderCasted.BindData(_history[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.Cell_BillPayment, parent, false);

            // Each holder receives the command stored at the moment it is created. Holders made
            // before a later SetData keep the earlier command.
            return new BillPaymentTransactionsViewHolder(_context, itemView, _itemSelectedAsyncCommand);
        }

        public void SetData(List<BillPaymentCellViewModel> history, IAsyncCommand<BillPaymentCellViewModel> selectItemAsyncCommand)
        {
            // The list reference is kept, not copied, so AddBatch's AddRange also grows the
            // caller's list.
            _history = history;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            NotifyDataSetChanged();
        }

        public void AddBatch(List<BillPaymentCellViewModel> batch)
        {
            // A null or empty batch changes nothing and sends no notification.
            int count = batch?.Count ?? 0;

            if (count > 0)
            {
                int dataCount = _history?.Count ?? 0;

                // The list is created here when SetData never ran or was given null.
                _history ??= new List<BillPaymentCellViewModel>();
                _history.AddRange(batch);

                // The range starts at the old end. For example, with 10
                // existing items and 5 new ones, it notifies 5 items inserted starting at index 10.
                NotifyItemRangeInserted(dataCount, batch.Count);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // References are dropped only on explicit disposal. The finalizer path leaves the
            // managed fields alone.
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _history = null;
                _context = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
