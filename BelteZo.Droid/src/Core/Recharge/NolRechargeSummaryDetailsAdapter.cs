/*
 * Lists key and value pairs from a dictionary, one row per entry, and binds each row through
 * MoneyTransferDetailViewHolder. Rows are inflated from the layout id given at construction. Each
 * position is read with ElementAt, so rows follow the dictionary's enumeration order. SetData
 * swaps the whole dictionary and redraws every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Core.MoneyTransfer;

namespace BelteZo.Droid.Core.Recharge
{
    public class NolRechargeSummaryDetailsAdapter : RecyclerView.Adapter
    {
        private Dictionary<string, string> _details;
        private Context _context;
        private readonly int _itemCellLayoutId;

        #region Properties

        /// <summary>
        /// Zero rows until SetData receives a non-null dictionary.
        /// </summary>
        public override int ItemCount => _details?.Count ?? 0;

        #endregion

        public NolRechargeSummaryDetailsAdapter(Context context, int itemCellLayoutId)
        {
            _context = context;
            _itemCellLayoutId = itemCellLayoutId;
        }

        /// <summary>
        /// Constructor the Xamarin runtime uses for a Java-side instance; the context and layout id
        /// stay unset.
        /// </summary>
        public NolRechargeSummaryDetailsAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (_details == null || ItemCount < position)
            {
                return;
            }

            if (holder is MoneyTransferDetailViewHolder cellHolder)
            {
                // ElementAt walks the dictionary from its start, so binding position n costs n
                // steps.
                var item = _details.ElementAt(position);
                cellHolder.BindData(item);
            }
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passing false leaves attaching the row to the RecyclerView.
            var view = LayoutInflater.From(_context)?.Inflate(_itemCellLayoutId, parent, false);
            return new MoneyTransferDetailViewHolder(view);
        }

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
