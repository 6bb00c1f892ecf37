/*
 * Shows one numbered tip row. When data is bound, it writes the tip text and a number derived from
 * the tip's Index. Tips with Index 2 and 3 each get a fixed phrase rendered in bold: the text is
 * split around that phrase and regular and bold spans are joined. Every other tip is shown as
 * plain text. ClearControls empties both text views, and Cleanup drops the view and context
 * references.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using BelteZo.Core.Modules.Profile;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using ICharSequence = Java.Lang.ICharSequence;
using Exception = System.Exception;
using Enum = System.Enum;
using IDisposable = System.IDisposable;
using IntPtr = System.IntPtr;
using String = Java.Lang.String;

namespace BelteZo.Droid.Core.BlockCard
{
    public class BlockCardTipsViewHolder : ViewHolderBase
    {
        private Context _context;
        private TextView _textView;
        private TextView _imageNumberTextView;

        public BlockCardTipsViewHolder(Context context, View itemView) : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _imageNumberTextView = view.FindViewById<TextView>(Resource.Id.txt_number);

            _textView = view.FindViewById<TextView>(Resource.Id.txt_tip);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Setup writes nothing when Data is not a tip view model, so the row keeps whatever
            // ClearControls left.
            if (Data is RequestNewCardTipCellViewModel viewModel)
            {
                SetTipText(viewModel.Index, viewModel.Text);
                // The displayed number is Index + 1, so Index 0 shows "1" and Index 2 shows "3".
                _imageNumberTextView.SetText((viewModel.Index + 1).ToString());
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            _textView.ClearText();
            _imageNumberTextView.ClearText();
        }

        protected override void Cleanup()
        {
            _textView = null;
            _imageNumberTextView = null;
            _context = null;

            base.Cleanup();
        }

        private void SetTipText(int itemIndex, string itemText)
        {
            // Only the tips whose Index is 2 or 3 get a bold phrase; each case names the exact
            // substring that is searched for.
            switch (itemIndex)
            {
                case 2:
                    FormatTipText(itemText, "change");
                    return;

                /* ATM password */
                case 3:
                    FormatTipText(itemText, "new ATM pin");
                    return;

                default:
                    _textView.SetText(itemText);
                    return;
            }
        }

        private void FormatTipText(string fullText, string toBeFormatted)
        {
            // Returns early when the text view was never found or has already been cleaned up.
            if (_textView == null)
            {
                return;
            }

            int toBeFormattedLength = toBeFormatted.Length;
            int toBeFormattedIndex = fullText.IndexOf(toBeFormatted);

            // IndexOf returns -1 when the phrase is absent and 0 when the text starts with it.
            // Both cases take the plain branch, so bold is applied only when other text comes
            // before the phrase.
            if (toBeFormattedIndex <= 0)
            {
                _textView.SetTextFormatted(SpannableHelpers.GetFormattedText(_context, Resource.Font.verdana_regular, fullText, Resource.Color.c3_textBlack, 14, false));
            }
            else
            {
                string startText = fullText.Substring(0, toBeFormattedIndex);
                // All three spans share the text colour and size 14; only the font differs between
                // the regular and bold parts.
                ICharSequence formattedStartText = SpannableHelpers.GetFormattedText(_context, Resource.Font.verdana_regular, startText, Resource.Color.c3_textBlack, 14, false);
                ICharSequence formattedToBeFormattedText = SpannableHelpers.GetFormattedText(_context, Resource.Font.verdana_bold, toBeFormatted, Resource.Color.c3_textBlack, 14, false);
                ICharSequence formattedEndText = null;

                // For example, with "Please change it" and "change", the index is 7 and the length
                // 6. The start is "Please ", the bold part is "change", and the tail " it" begins
                // at index 13.
                string endText = fullText[(toBeFormattedIndex + toBeFormattedLength)..];

                // An empty or whitespace-only tail leaves formattedEndText null, and that null is
                // passed to Concat as the third part.
                if (!string.IsNullOrWhiteSpace(endText))
                {
                    formattedEndText = SpannableHelpers.GetFormattedText(_context, Resource.Font.verdana_regular, endText, Resource.Color.c3_textBlack, 14, false);
                }

                _textView.SetTextFormatted(SpannableHelpers.Concat(formattedStartText, formattedToBeFormattedText, formattedEndText));
            }
        }
    }
}
