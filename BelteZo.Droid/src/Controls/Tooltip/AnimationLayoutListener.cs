/*
 * Turns the view tree's global layout event into a callback: each layout pass calls
 * OnAnimationLayout. A null callback makes the listener do nothing.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    class AnimationLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private readonly IAnimationLayoutListenerCallback _callback;

        public AnimationLayoutListener(IAnimationLayoutListenerCallback callback)
        {
            _callback = callback;
        }

        #region ViewTreeObserver.IOnGlobalLayoutListener

        public void OnGlobalLayout()
        {
            _callback?.OnAnimationLayout();
        }

        #endregion
    }
}
