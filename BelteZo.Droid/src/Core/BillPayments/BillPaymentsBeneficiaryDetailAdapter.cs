/*
 * Feeds a RecyclerView one row per key/value pair of a string dictionary. Each row is inflated
 * from the layout id given at construction and bound through
 * BillPaymentsBeneficiaryDetailViewHolder. SetData swaps in a new dictionary and refreshes the
 * whole list; while no dictionary is set, the count is zero.
 */
using System.Collections.Generic;

namespace BelteZo.Droid.Core.BillPayments
{
    using Android.Content;
    using Android.Runtime;
    using Android.Views;
    using AndroidX.RecyclerView.Widget;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BelteZo.Droid.Base;

    public class BillPaymentsBeneficiaryDetailAdapter : RecyclerView.Adapter
    {
        private Dictionary<string, string> _details;
        private Context _context;
        private readonly int _itemCellLayoutId;

        public BillPaymentsBeneficiaryDetailAdapter(Context context, int itemCellLayoutId)
        {
            _context = context;
            _itemCellLayoutId = itemCellLayoutId;
        }

        /// <summary>
        /// Used by the Xamarin.Android runtime to wrap an existing Java instance; fields stay
        /// unset, so ItemCount reports zero until SetData.
        /// </summary>
        public BillPaymentsBeneficiaryDetailAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
        
        public override int ItemCount => _details?.Count ?? 0;
        
        #region Methods

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (_details == null || ItemCount < position)
                return;

            var viewHolder = holder as BillPaymentsBeneficiaryDetailViewHolder;

            // A Dictionary has no index, so ElementAt walks its enumerator up to position; row
            // order follows the dictionary's enumeration order.
            var item = _details.ElementAt(position);

            viewHolder?.BindData(item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(_context)?.Inflate(_itemCellLayoutId, parent, false);
            return new BillPaymentsBeneficiaryDetailViewHolder(_context, view);
        }

        public void SetData(Dictionary<string, string> details)
        {
            _details = details;
            // Every row is redrawn, since the whole dictionary may have been replaced.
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

        #endregion Methods
    }
}
