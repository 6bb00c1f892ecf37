/*
 * RecyclerView adapter that shows a list of BillPaymentProduct items, one
 * select_amounts_activity_option_cell row each, through SelectPackagesViewHolder. SetData replaces
 * both the list and the selection command and refreshes every row. Each new holder receives the
 * command held at the moment it is created. Dispose drops the list, command and context.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.BillPayments;

using View = Android.Views.View;

namespace BelteZo.Droid.Core.BillPayments
{
    public class SelectPackagesAdapter : RecyclerView.Adapter
    {
        private IAsyncCommand<BillPaymentProduct>? _itemSelectedAsyncCommand;
        private IReadOnlyList<BillPaymentProduct>? _amounts;

        private Context? _context;

        /// <summary>
        /// Zero until SetData supplies a list.
        /// </summary>
        public override int ItemCount => _amounts?.Count ?? 0;

        public SelectPackagesAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Runtime constructor for wrapping an existing Java object; it sets no context.
        /// </summary>
        public SelectPackagesAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the list and holders of other types are skipped.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is SelectPackagesViewHolder selectPackagesViewHolder)
                {
                    selectPackagesViewHolder.BindData(_amounts[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View? itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.select_amounts_activity_option_cell, parent, false);

            return new SelectPackagesViewHolder(_context, itemView, _itemSelectedAsyncCommand);
        }

        public void SetData(IReadOnlyList<BillPaymentProduct> amountDatas, IAsyncCommand<BillPaymentProduct>? selectItemAsyncCommand)
        {
            _amounts = amountDatas;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            // Redraws every row rather than only the ones that changed.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _amounts = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
