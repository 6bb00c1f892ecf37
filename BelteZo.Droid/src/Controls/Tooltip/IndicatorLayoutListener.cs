/*
 * Turns the view tree's global layout event into a callback: each layout pass calls
 * OnIndicatorLayout. A null callback makes the listener do nothing.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    class IndicatorLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private readonly IIndicatorLayoutListenerCallback _callback;

        public IndicatorLayoutListener(IIndicatorLayoutListenerCallback callback)
        {
            _callback = callback;
        }

        #region ViewTreeObserver.IOnGlobalLayoutListener

        public void OnGlobalLayout()
        {
            _callback?.OnIndicatorLayout();
        }

        #endregion
    }
}
