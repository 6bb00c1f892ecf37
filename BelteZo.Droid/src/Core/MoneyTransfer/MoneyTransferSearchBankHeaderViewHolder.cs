/*
 * Shows a section title in the bank search list: the string data is written to a single title
 * TextView during setup, the text is cleared along with the controls, and the view reference is
 * released on cleanup.
 */
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using View = Android.Views.View;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferSearchBankHeaderViewHolder : ViewHolderBaseWithData<string>
    {
        private TextView _textView;

        public MoneyTransferSearchBankHeaderViewHolder(View itemView)
            : base(itemView)
        {

        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _textView = view.FindViewById<TextView>(Resource.Id.TextViewTitle);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _textView.SetText(Data);
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // Null-conditional, so clearing does nothing if the view was never found or has
            // already been released.
            _textView?.ClearText();
        }

        protected override void Cleanup()
        {
            _textView = null;

            base.Cleanup();
        }
    }
}
