/*
 * Turns the view tree's global layout event into a callback: each layout pass calls OnShowLayout.
 * A null callback makes the listener do nothing.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    class ShowLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private readonly IShowLayoutListenerCallback _callback;

        public ShowLayoutListener(IShowLayoutListenerCallback callback)
        {
            _callback = callback;
        }

        #region ViewTreeObserver.IOnGlobalLayoutListener

        public void OnGlobalLayout()
        {
            _callback?.OnShowLayout();
        }

        #endregion
    }
}
