/*
 * Forwards popup touches, with the touched view, to the callback. It consumes the event only when
 * a callback exists and returns true.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    class PopupWindowTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        private readonly IPopupWindowTouchListenerCallback _callback;

        public PopupWindowTouchListener(IPopupWindowTouchListenerCallback callback)
        {
            _callback = callback;
        }

        #region View.IOnTouchListener

        public bool OnTouch(View v, MotionEvent e)
        {
            return _callback?.OnPopupWindowTouch(v, e) == true;
        }

        #endregion
    }
}
