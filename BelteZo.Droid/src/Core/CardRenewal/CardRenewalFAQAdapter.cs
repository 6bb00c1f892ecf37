/*
 * Feeds the FAQ entries of a card renewal into a RecyclerView. The activity creates the adapter
 * with a context and calls SetData with the list. Each visible row gets a CardRenewalFAQViewHolder
 * inflated from the FAQ list item layout and bound to the FAQ at its position.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;

using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models.CardRenewal;

using Microsoft.AppCenter.Crashes;

namespace BelteZo.Droid.Core.CardRenewal
{
    public class CardRenewalFAQAdapter : RecyclerView.Adapter
    {
        private IReadOnlyList<FAQs>? _fAQs;
        private Context? _context;
        /// <summary>
        /// Zero while no list is set, so the RecyclerView draws no rows before SetData.
        /// </summary>
        public override int ItemCount => _fAQs?.Count ?? 0;
        public CardRenewalFAQAdapter(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java object; with this constructor
        /// _context stays null.
        /// </summary>
        public CardRenewalFAQAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the list are ignored instead of indexing past its end.
            if (position >= 0 && position < ItemCount)
            {
                if (holder is CardRenewalFAQViewHolder cardRenewalViewHolder)
                    cardRenewalViewHolder.BindData(_fAQs?[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater
                       .From(_context)
                       ?.Inflate(Resource.Layout.card_renewal_faq_list_item, parent, false);

            return new CardRenewalFAQViewHolder(_context, view);
        }

        public void SetData(IReadOnlyList<FAQs>? fAQs)
        {
            // Null becomes an empty list, so ItemCount and indexing see a list after this call;
            // NotifyDataSetChanged then redraws every row.
            _fAQs = fAQs ?? new List<FAQs>().AsReadOnly();
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops the list and the context so the adapter no longer holds them once
                // disposed.
                _fAQs = null;
                _context = null;
            }
            base.Dispose(disposing);
        }
    }
}
