/*
 * Shows BNPL products in BNPLProductViewHolder cells inflated from the product cell layout. Each
 * cell receives the command to run when its product is selected. SetData stores the products and
 * the command together and then redraws the whole list. Cells read the command only when they are
 * created.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.BNPL;

namespace BelteZo.Droid.Core.BNPL
{
    public class BNPLProductListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Given to every view holder at creation so that a cell can report its product as
        /// selected.
        /// </summary>
        private IAsyncCommand<BNPLProduct> _itemSelectedAsyncCommand;
        private IReadOnlyList<BNPLProduct> _products;
        private Context _context;

        /// <summary>
        /// This is 0 until SetData provides a list, and also when the list is null.
        /// </summary>
        public override int ItemCount => _products?.Count ?? 0;

        public BNPLProductListAdapter(Context context)
        {
            _context = context;
        }
        public BNPLProductListAdapter(nint javaReference, Android.Runtime.JniHandleOwnership transfer) 
            : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Skips any position outside the current list instead of indexing past it.
            if (position < 0 || position >= ItemCount)
            {
                return;
            }

            var productViewHolder = holder as BNPLProductViewHolder;
            productViewHolder?.BindData(_products[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater
                .From(_context)?
                .Inflate(Resource.Layout.BNPL_ProductCellLayout, parent, false);

            // The holder receives whatever command is stored at that moment, so it must be set
            // through SetData before the list is drawn.
            return new BNPLProductViewHolder(_context, _itemSelectedAsyncCommand, view);
        }

        public void SetData(
            IReadOnlyList<BNPLProduct> products,
            IAsyncCommand<BNPLProduct> itemSelectedAsyncCommand)
        {
            _products = products;
            // Both fields are set before the redraw, so every holder created afterwards sees the
            // matching command.
            _itemSelectedAsyncCommand = itemSelectedAsyncCommand;

            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops the product and context references only when disposing explicitly.
                _products = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
