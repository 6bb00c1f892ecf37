/*
 * Forwards overlay touches to the callback. It returns true, consuming the touch, only when a
 * callback exists and itself returns true.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    class OverlayTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        private readonly IOverlayTouchListenerCallback _callback;

        public OverlayTouchListener(IOverlayTouchListenerCallback callback)
        {
            _callback = callback;
        }

        #region View.IOnTouchListener

        public bool OnTouch(View v, MotionEvent e)
        {
            return _callback?.OnOverlayTouch(e) == true;
        }

        #endregion
    }
}
