/*
 * Feeds a RecyclerView with a list of mobile recharge records, with one history view holder per
 * row. SetData replaces the list and the selection command together, then asks the view to redraw
 * every row. OnCreateViewHolder hands each new holder the command held at the moment that holder
 * is created. OnBindViewHolder passes the record at that position to the holder.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;

namespace BelteZo.Droid.Core.Recharge
{
    using BelteZo.Models.Api;

    public class MobileRechargeAdapter : RecyclerView.Adapter
    {
        IAsyncCommand<MobileRecharge> _itemSelectedAsyncCommand;

        IReadOnlyList<MobileRecharge> _history;
        Context _context;

        public override int ItemCount
        {
            get
            {
                // Until SetData supplies a list, or after Dispose clears it, the count is zero, so
                // the view asks for no rows.
                return _history?.Count ?? 0;
            }
        }

        public MobileRechargeAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Constructor the Xamarin runtime uses to wrap an existing Java object; _context stays
        /// null on this path.
        /// </summary>
        public MobileRechargeAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Guards against positions outside the current list, so a stale position cannot index
            // past the end of _history.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is MobileRechargeHistoryViewHolder mobileRechargeHistoryViewHolder)
                {
                    mobileRechargeHistoryViewHolder.BindData(_history[position]);
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The view is inflated against the parent for layout parameters but not attached
            // (false), because RecyclerView attaches item views itself.
            var itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_mobilerecharge_history, parent, false);
            return new MobileRechargeHistoryViewHolder(itemView, _itemSelectedAsyncCommand);
        }

        public void SetData(IReadOnlyList<MobileRecharge> history, IAsyncCommand<MobileRecharge> selectItemAsyncCommand)
        {
            _history = history;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            // There is no item diffing, so every visible row is rebound, even when only the
            // command changed.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // References are dropped only on a managed dispose; the base class then releases
                // the Java peer.
                _itemSelectedAsyncCommand = null;
                _history = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
