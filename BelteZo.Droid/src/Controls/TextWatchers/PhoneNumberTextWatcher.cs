/*
 * Keeps a phone-number field starting with '5' and moves the caret to the end after each edit. The
 * watcher detaches itself while it rewrites the text, so its own SetText does not re-enter
 * AfterTextChanged. The finally block reattaches it even if formatting throws.
 */
using Android.Text;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls.TextWatchers
{
    public class PhoneNumberTextWatcher : TextWatcherBase
    {
        public override void AfterTextChanged(IEditable s)
        {
            try
            {
                Detach();

                Format(s?.ToString());
            }
            finally
            {
                Attach();
            }
        }

        private void Format(string text)
        {
            if (EditText == null)
            {
                return;
            }

            // An empty field becomes "5". A single character other than '5' is replaced by "5".
            // Longer text keeps every character except the first, which is forced to '5', so "712"
            // becomes "512". Text that already starts with '5' stays unchanged.
            var length = text?.Length ?? 0;
            if (length == 0)
            {
                UIHelpers.SetText(EditText, "5");
            }
            else if (length == 1)
            {
                if (text[0] != '5')
                {
                    UIHelpers.SetText(EditText, "5");
                }
                else
                {
                    UIHelpers.SetText(EditText, text);
                }
            }
            else
            {
                if (text[0] != '5')
                {
                    text = EditText.Text;
                    var val = text.Substring(1);

                    UIHelpers.SetText(EditText, $"5{val}");
                }
            }

            // Re-reads the field after any rewrite and places the caret after the last character,
            // so the user keeps typing at the end.
            text = EditText.Text;
            length = text.Length;
            EditText.SetSelection(length);
        }
    }
}
