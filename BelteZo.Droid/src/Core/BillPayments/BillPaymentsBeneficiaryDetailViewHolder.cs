/*
 * Renders one key/value pair as a single line of text. The key and the value are each formatted
 * through their own string resource, with the same color and a size of 13, then joined into one
 * spannable. ClearControls empties the text, and Cleanup drops the view reference.
 */
namespace BelteZo.Droid.Core.BillPayments
{
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using System.Collections.Generic;
    using BelteZo.Droid.Base;
    using BelteZo.Droid.Helpers;

    public class BillPaymentsBeneficiaryDetailViewHolder : ViewHolderBase
    {
        private Context _context;
        private TextView _contentTextView;

        public BillPaymentsBeneficiaryDetailViewHolder(Context context, View itemView) : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _contentTextView = view.FindViewById<TextView>(Resource.Id.SmsTransaction_Content_TextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Data that is not a string pair leaves the current text unchanged.
            if (Data is KeyValuePair<string, string> item)
            {
                var spannableTitle = SpannableHelpers.GetFormattedText(_context, Resource.String.bill_payments_history_modal_beneficiary_titleTxt, item.Key, Resource.Color.txt_black_light_opacity, 13);
                var spannableValue = SpannableHelpers.GetFormattedText(_context, Resource.String.bill_payments_history_modal_beneficiary_valueTxt, item.Value, Resource.Color.txt_black_light_opacity, 13);

                _contentTextView.SetTextFormatted(SpannableHelpers.Concat(spannableTitle, spannableValue));
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            _contentTextView.ClearText();
        }

        protected override void Cleanup()
        {
            _contentTextView = null;

            base.Cleanup();
        }
    }
}
