/*
 * Shows a list of BNPL installments, each in a BNPLOrderSummaryViewHolder inflated from the
 * order-summary cell layout. SetData swaps in the whole list and redraws everything. Each view
 * holder also receives the item count that applies at the moment it is created.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Models.BNPL;

namespace BelteZo.Droid.Core.BNPL
{
    public class BNPLOrderSummaryAdapter : RecyclerView.Adapter
    {
        private IReadOnlyList<BNPLInstallment> _installments;
        private Context _context;

        /// <summary>
        /// This is 0 until SetData is called, and also when SetData receives null.
        /// </summary>
        public override int ItemCount => _installments?.Count ?? 0;

        public BNPLOrderSummaryAdapter(Context context)
        {
            _context = context;
        }
        public BNPLOrderSummaryAdapter(nint javaReference, Android.Runtime.JniHandleOwnership transfer) 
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

            var summaryViewHolder = holder as BNPLOrderSummaryViewHolder;
            summaryViewHolder?.BindData(_installments[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater
                .From(_context)?
                .Inflate(Resource.Layout.BNPL_OrderSummaryCellLayout, parent, false);

            // The count is read once when the holder is created, so holders that already exist
            // keep the old count after SetData changes the list size.
            return new BNPLOrderSummaryViewHolder(_context, view, ItemCount);
        }

        public void SetData(IReadOnlyList<BNPLInstallment> installments)
        {
            _installments = installments;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Drops the list and context references when the adapter is disposed explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _installments = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
