/*
 * Base adapters for RecyclerView lists that hold their items as a read-only list swapped in by
 * SetData. The class with one type argument keeps the items, counts them and inflates item
 * layouts. The class with two type arguments binds each position by passing its item to a view
 * holder of type TViewHolder.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;

namespace BelteZo.Droid.Controls
{
    public abstract class RecyclerViewAdapterBase<TItem> : RecyclerView.Adapter
    {
        protected readonly Context Context;

        public RecyclerViewAdapterBase(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected RecyclerViewAdapterBase(Context context)
        {
            Context = context;
        }

        protected IReadOnlyList<TItem> Items { get; private set; }

        /// <summary>
        /// Zero while no list is set or after disposal.
        /// </summary>
        public override int ItemCount => Items?.Count ?? 0;

        public void SetData(IReadOnlyList<TItem> items)
        {
            Items = items;
            // Redraws every row, since the whole list is replaced at once.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Items = null;
            }
            base.Dispose(disposing);
        }

        protected View InflateItemLayout(ViewGroup parent, int itemLayoutId)
        {
            // attachToRoot is false because the RecyclerView adds the row to the parent itself.
            return LayoutInflater.From(Context).Inflate(itemLayoutId, parent, false);
        }
    }

    public abstract class RecyclerViewAdapterBase<TItem, TViewHolder> : RecyclerViewAdapterBase<TItem>
        where TViewHolder : ViewHolderBase
    {
        public RecyclerViewAdapterBase(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected RecyclerViewAdapterBase(Context context)
            : base(context)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Out-of-range positions and holders of another type are skipped without binding.
            if (position >= 0 && position < ItemCount)
            {
                var viewHolder = holder as TViewHolder;
                if (viewHolder != null)
                    viewHolder.BindData(Items[position]);
            }
        }
    }
}
