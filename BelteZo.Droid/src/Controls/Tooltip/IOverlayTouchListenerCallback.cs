/*
 * Internal callback contract that returns a bool for an overlay MotionEvent.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    internal interface IOverlayTouchListenerCallback
    {
        bool OnOverlayTouch(MotionEvent e);
    }
}
