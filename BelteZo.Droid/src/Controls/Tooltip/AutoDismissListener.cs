/*
 * Turns the view tree's global layout event into a callback: each layout pass calls
 * OnDismissLayout. A null callback makes the listener do nothing.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    class AutoDismissListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private readonly IAutoDismissListenerCallback _callback;

        public AutoDismissListener(IAutoDismissListenerCallback callback)
        {
            _callback = callback;
        }

        #region ViewTreeObserver.IOnGlobalLayoutListener

        public void OnGlobalLayout()
        {
            _callback?.OnDismissLayout();
        }

        #endregion
    }
}
