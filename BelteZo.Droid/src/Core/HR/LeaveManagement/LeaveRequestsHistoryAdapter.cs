/*
 * Feeds a RecyclerView with leave request history rows. SetData replaces the list and rebinds
 * every row, OnCreateViewHolder inflates a history row at the layout's own size, and
 * OnBindViewHolder passes the LeaveRequestViewModel at each position to
 * LeaveRequestsHistoryViewHolder.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.HR.LeaveManagement;

namespace BelteZo.Droid.Core.HR.LeaveManagement
{
    internal class LeaveRequestsHistoryAdapter : RecyclerView.Adapter
    {
        private IReadOnlyList<LeaveRequestViewModel> _history;
        private Context _context;

        /// <summary>
        /// Zero until SetData provides a list and again after Dispose.
        /// </summary>
        public override int ItemCount => _history?.Count ?? 0;

        public LeaveRequestsHistoryAdapter(Context context)
        {
            _context = context;
        }

        public LeaveRequestsHistoryAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Guards the index against the current list; a holder of another type is left unbound.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is LeaveRequestsHistoryViewHolder historyViewHolder)
                {
                    historyViewHolder.BindData(_history[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(_context)?.Inflate(Droid.Resource.Layout.listitem_leaverequests_history, parent, false);
            return new LeaveRequestsHistoryViewHolder(_context, view);
        }

        public void SetData(IReadOnlyList<LeaveRequestViewModel> history)
        {
            _history = history;
            // Any new list, even the same reference, redraws all rows.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops both references, so ItemCount then reads 0.
                _history = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
