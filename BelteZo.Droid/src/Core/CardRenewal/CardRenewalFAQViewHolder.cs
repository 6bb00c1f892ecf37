/*
 * Shows one FAQ row with a title, a description and an optional icon. The holder keeps the context
 * to load the icon by URL and finds its three views in FindControls. SetupControls fills them from
 * the bound FAQ, ClearControls empties the texts, and Cleanup releases every reference.
 */
using Android.Content;
using Android.Views;

using AndroidX.AppCompat.Widget;

using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.CardRenewal;
using Microsoft.AppCenter.Crashes;
using System;

namespace BelteZo.Droid.Core.CardRenewal
{
    public class CardRenewalFAQViewHolder : ViewHolderBase
    {
        private Context? _context;
        private Android.Widget.TextView? _titleTextView;
        private Android.Widget.TextView? _descriptionTextView;
        private AppCompatImageView? _cardStatusImageView;

        public CardRenewalFAQViewHolder(Context? context, View? itemView) : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View? view)
        {
            base.FindControls(view);

            _titleTextView = view?.FindViewById<Android.Widget.TextView>(Resource.Id.titleTextView);
            _descriptionTextView = view?.FindViewById<Android.Widget.TextView>(Resource.Id.descriptionTextView);
            _cardStatusImageView = view?.FindViewById<AppCompatImageView>(Resource.Id.cardStatusImageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Data that is not an FAQ leaves the row untouched.
            if (Data is FAQs fAQs)
            {
                _titleTextView?.SetText(fAQs?.Title);
                _descriptionTextView?.SetText(fAQs?.Description);

                // The URL is trimmed before loading, so surrounding spaces never reach the image
                // loader. A blank URL clears the drawable, because a reused row could otherwise
                // still show the icon of the FAQ it displayed before.
                if (!string.IsNullOrWhiteSpace(fAQs?.IconUrl))
                    _cardStatusImageView?.SetImageResourceEx(_context, fAQs?.IconUrl?.Trim(), ImageUrlTypes.Url, 0, 0, false);
                else
                    _cardStatusImageView?.SetImageDrawable(null);
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // Only the texts are cleared here; the icon is reset when the row is bound to an FAQ
            // without a URL.
            _titleTextView?.ClearText();
            _descriptionTextView?.ClearText();
        }

        protected override void Cleanup()
        {
            _titleTextView = null;
            _descriptionTextView = null;
            _cardStatusImageView = null;
            _context = null;
            
            base.Cleanup();
        }
    }
}
