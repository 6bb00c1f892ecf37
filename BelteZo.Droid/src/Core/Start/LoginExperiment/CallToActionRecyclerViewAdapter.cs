/*
 * Feeds a RecyclerView with a read-only list of CallToAction items. Each item's Style picks one of
 * two row layouts, and every row becomes a CallToActionViewHolder. That holder receives the same
 * click delegate, so a tap hands the tapped item back to whoever built the adapter. Disposing with
 * disposing set to true drops the list, and ItemCount then reports 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.Start.LoginExperiment
{
    public class CallToActionRecyclerViewAdapter : RecyclerView.Adapter
    {
        private readonly Context _context;
        private IReadOnlyList<CallToAction> _items;
        private readonly Action<CallToAction> _callToActionDelegate;

        /// <summary>
        /// A null list counts as empty, so RecyclerView asks for no rows.
        /// </summary>
        public override int ItemCount => _items?.Count() ?? 0;

        public CallToActionRecyclerViewAdapter(Context context, IReadOnlyList<CallToAction> items, Action<CallToAction> callToActionDelegate)
        {
            _context = context;
            _items = items;
            _callToActionDelegate = callToActionDelegate;
        }

        /// <summary>
        /// The Xamarin.Android runtime calls this when it wraps an existing Java adapter. The list
        /// and the delegate stay null in that case.
        /// </summary>
        public CallToActionRecyclerViewAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside 0..ItemCount-1 are ignored instead of throwing.
            if (position < 0 || position >= ItemCount)
                return;

            if (holder is CallToActionViewHolder typedHolder)
            {
                typedHolder.BindData(_items.ElementAt(position));
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is the int returned by GetItemViewType, which is the item's Style. Standard
            // maps to view_call_to_action, and every other style maps to the highlighted layout.
            var layoutId = (CallToActionStyles)viewType == CallToActionStyles.Standard ? Resource.Layout.view_call_to_action : Resource.Layout.view_call_to_action_highlighted;
            // Passing false for attachToRoot lets RecyclerView attach the row itself.
            var view = LayoutInflater.From(_context)?.Inflate(layoutId, parent, false);
            return new CallToActionViewHolder(view, _callToActionDelegate);
        }

        public override int GetItemViewType(int position)
        {
            var item = _items[position];
            // The style enum's numeric value is used as the view type, so each distinct style is
            // recycled in its own pool.
            return (int)item.Style;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _items = null;
            }
            base.Dispose(disposing);
        }
    }
}
