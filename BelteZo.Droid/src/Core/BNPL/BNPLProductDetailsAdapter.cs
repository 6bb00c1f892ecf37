/*
 * Shows the entries of a string dictionary as BNPLProductDetailViewHolder cells, one entry per
 * row. The caller chooses the cell layout. SetData replaces the dictionary and redraws the whole
 * list. Rows follow the dictionary's enumeration order, with each position looked up by walking
 * the entries.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.BNPL;

namespace BelteZo.Droid.Core.BNPL
{
    public class BNPLProductDetailsAdapter : RecyclerView.Adapter
    {
        private Dictionary<string, string> _details;
        private Context _context;
        /// <summary>
        /// Layout resource inflated for every cell, supplied by the caller.
        /// </summary>
        private readonly int _itemCellLayoutId;

        public override int ItemCount => _details?.Count ?? 0;

        public BNPLProductDetailsAdapter(Context context, int itemCellLayoutId)
        {
            _context = context;
            _itemCellLayoutId = itemCellLayoutId;
        }
        public BNPLProductDetailsAdapter(nint javaReference, Android.Runtime.JniHandleOwnership transfer) 
            : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Returns early when no dictionary has been set yet.
            if (_details == null || ItemCount < position)
            {
                return;
            }

            var phoneDetailViewHolder = holder as BNPLProductDetailViewHolder;
            // ElementAt walks the dictionary from its start on every bind. A given position
            // therefore maps to the same entry only while the dictionary is not changed.
            var data = _details.ElementAt(position);
            phoneDetailViewHolder?.BindData(data);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater
                .From(_context)?
                .Inflate(_itemCellLayoutId, parent, false);

            return new BNPLProductDetailViewHolder(_context, view);
        }

        /// <summary>
        /// The dictionary is kept by reference, not copied.
        /// </summary>
        public void SetData(Dictionary<string, string> details)
        {
            _details = details;

            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _details = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
