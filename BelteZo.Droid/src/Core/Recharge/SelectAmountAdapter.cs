/*
 * Feeds a list of BillPaymentProduct items into square amount cells of a fixed pixel size, each
 * held by a BillAmountViewHolder. SetData supplies both the items and the selection command, then
 * redraws everything. The command is handed to a view holder only when that holder is created.
 * Holders built before a later SetData call therefore keep the earlier command.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Helpers;
using BelteZo.Models.BillPayments;

namespace BelteZo.Droid.Core.Recharge
{
    public class SelectAmountAdapter : RecyclerView.Adapter
    {
        private IAsyncCommand<BillPaymentProduct> _itemSelectedAsyncCommand;
        private IReadOnlyList<BillPaymentProduct> _amounts;
        /// <summary>
        /// Pixel size used for both the width and the height of every cell.
        /// </summary>
        private readonly int _cellSize;
        private Context _context;

        #region Properties

        public override int ItemCount => _amounts?.Count ?? 0;

        #endregion


        public SelectAmountAdapter(Context context, int cellSize)
        {
            _context = context;
            _cellSize = cellSize;
        }

        public SelectAmountAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside 0 to ItemCount − 1, and holders of another type, are skipped.
            if (position >= 0 && position < ItemCount && holder is BillAmountViewHolder cellHolder)
            {
                cellHolder.BindData(_amounts[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.AmountCell, parent, false);

            // Replaces whatever size the AmountCell layout declares, making each cell _cellSize by
            // _cellSize pixels.
            ViewGroup.LayoutParams layoutParams = view.LayoutParameters;
            layoutParams.Height = _cellSize;
            layoutParams.Width = _cellSize;
            view.LayoutParameters = layoutParams;

            return new BillAmountViewHolder(view, _itemSelectedAsyncCommand);
        }

        public void SetData(IReadOnlyList<BillPaymentProduct> amountDatas,
                            IAsyncCommand<BillPaymentProduct> selectItemAsyncCommand)
        {
            _amounts = amountDatas;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // References are released only on a managed Dispose, not when called from a finalizer.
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
