/*
 * Shows one product detail as a name/value pair in a list cell. Bound data must be a
 * KeyValuePair<string, string>; any other data leaves both text views untouched. The key is drawn
 * in the makara color and the value in malachite, both in the medium font at size 10.
 * ClearControls empties the texts for reuse, and Cleanup releases the view references.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.BNPL
{
    public class BNPLProductDetailViewHolder : ViewHolderBase
    {
        private const int DetailFontResourceId = Resource.Font.montserrat_medium;

        private Context _context;
        private TextView _nameTextView;
        private TextView _valueTextView;

        public BNPLProductDetailViewHolder(Context context, View itemView)
            : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _nameTextView = view.FindViewById<TextView>(Resource.Id.NameTextView);
            _valueTextView = view.FindViewById<TextView>(Resource.Id.ValueTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The pattern match filters out null or other types, so unexpected data simply shows
            // nothing new.
            if (Data is KeyValuePair<string, string> data)
            {
                if (_nameTextView != null)
                {
                    // A null key becomes an empty string before formatting.
                    var spannableText = SpannableHelpers.GetFormattedText(_context, DetailFontResourceId, data.Key ?? "", Resource.Color.makara, 10, false);
                    UIHelpers.SetTextFormatted(_nameTextView, spannableText);
                }

                if (_valueTextView != null)
                {
                    // The value is passed as it is, without the null fallback used for the key.
                    var spannableText = SpannableHelpers.GetFormattedText(_context, DetailFontResourceId, data.Value, Resource.Color.malachite, 10, false);
                    UIHelpers.SetTextFormatted(_valueTextView, spannableText);
                }
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // Empties both texts so that a reused cell does not show the previous pair.
            _nameTextView.ClearText();
            _valueTextView.ClearText();
        }

        protected override void Cleanup()
        {
            _nameTextView = null;
            _valueTextView = null;

            base.Cleanup();
        }
    }
}
