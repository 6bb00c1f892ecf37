/*
 * Feeds a RecyclerView with leave balances, one fixed-width cell per LeaveBalance. SetData swaps
 * in the list and rebinds every row, OnCreateViewHolder inflates each cell at the width given to
 * the constructor, and OnBindViewHolder hands the item at each position to
 * LeaveRequestsBalanceViewHolder.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Models.HR.LeaveManagement;

namespace BelteZo.Droid.Core.HR.LeaveManagement
{
    public class LeaveRequestsBalanceAdapter : RecyclerView.Adapter
    {
        private IReadOnlyList<LeaveBalance> _requestsBalances;
        private Context _context;
        private int _cellSize;

        /// <summary>
        /// Reads 0 until SetData supplies a list and again after Dispose clears it, so an unset
        /// adapter shows no rows.
        /// </summary>
        public override int ItemCount => _requestsBalances?.Count ?? 0;

        public LeaveRequestsBalanceAdapter(Context context, int cellSize)
        {
            _context = context;
            _cellSize = cellSize;
        }

        /// <summary>
        /// Runtime constructor for a re-created Java peer; context and cell size stay unset here.
        /// </summary>
        public LeaveRequestsBalanceAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Keeps the index inside the current list; a holder of another type is left unbound.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is LeaveRequestsBalanceViewHolder leaveRequestsBalanceViewHolder)
                {
                    leaveRequestsBalanceViewHolder.BindData(_requestsBalances[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(_context)?.Inflate(Droid.Resource.Layout.listitem_leaverequest_balance, parent, false);
            // Inflating against parent with attachToRoot false gives the view layout params from
            // the parent, which are edited so every cell is exactly _cellSize wide.
            ViewGroup.LayoutParams layoutParams = view.LayoutParameters;
            layoutParams.Width = _cellSize;
            view.LayoutParameters = layoutParams;
            return new LeaveRequestsBalanceViewHolder(_context, view);
        }

        public void SetData(IReadOnlyList<LeaveBalance> requestBalances)
        {
            _requestsBalances = requestBalances;
            // Any list, even the same reference, redraws every row.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _requestsBalances = null;
            }

            base.Dispose(disposing);
        }
    }
}
