/*
 * Builds watchers and binds them in one chain, such as
 * Create<PhoneNumberTextWatcher>().Attach(editText). A null watcher passes through unchanged.
 */
using Android.Widget;

namespace BelteZo.Droid.Controls.TextWatchers
{
    public static class TextWatcherFactory
    {
        public static T Create<T>() where T : ITextWatcherEx, new()
        {
            return new T();
        }

        public static T Attach<T>(this T textWatcher, EditText editText) where T : ITextWatcherEx, new()
        {
            textWatcher?.SetTarget(editText, true);

            return textWatcher;
        }
    }
}
