/*
 * Turns the view tree's global layout event into a callback: each layout pass calls
 * OnLocationLayout. A null callback makes the listener do nothing.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    class LocationLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private readonly ILocationLayoutListenerCallback _callback;

        public LocationLayoutListener(ILocationLayoutListenerCallback callback)
        {
            _callback = callback;
        }

        #region ViewTreeObserver.IOnGlobalLayoutListener

        public void OnGlobalLayout()
        {
            _callback?.OnLocationLayout();
        }

        #endregion
    }
}
