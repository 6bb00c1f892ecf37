/*
 * Internal callback contract that returns a bool for a touch on a popup-window view.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    internal interface IPopupWindowTouchListenerCallback
    {
        bool OnPopupWindowTouch(View v, MotionEvent e);
    }
}
