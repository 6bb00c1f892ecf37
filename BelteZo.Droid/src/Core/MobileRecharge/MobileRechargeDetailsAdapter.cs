/*
 * Lists key/value detail rows for a mobile recharge. SetData keeps the caller's list and requests
 * a full rebind. Each holder is inflated from MobileRechargeDetailsCell and given the context, and
 * binding passes the item at each position to BindDetailsData.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.ViewModels;
using System.Linq;

namespace BelteZo.Droid.Core.MobileRecharge
{
    public class MobileRechargeDetailsAdapter : RecyclerView.Adapter
    {
        private List<KeyValueDetailCellViewModel> _details;
        private readonly Context _context;

        /// <summary>
        /// A null list reports zero items, so OnBindViewHolder rejects every position until SetData
        /// runs.
        /// </summary>
        public override int ItemCount => _details?.Count ?? 0;

        public MobileRechargeDetailsAdapter(Context context)
        {
            _context = context;
        }

        public MobileRechargeDetailsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (position < 0 || position >= ItemCount)
            {
                return;
            }

            var viewHolder = holder as MobileRechargeDetailsViewHolder;
            // On a List, ElementAt uses the indexer; a holder of any other type is skipped through
            // the null-conditional call.
            viewHolder?.BindDetailsData(_details.ElementAt(position));
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.MobileRechargeDetailsCell, parent, false);
            // The context is passed on so the holder can resolve colors.
            return new MobileRechargeDetailsViewHolder(view, _context);
        }

        public void SetData(List<KeyValueDetailCellViewModel> details)
        {
            _details = details;
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _details = null;
            }

            base.Dispose(disposing);
        }
    }
}
