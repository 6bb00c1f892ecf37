/*
 * Forwards only the end of an animation to the callback; start, cancel and repeat are ignored. A
 * cancelled animator still reaches the callback, because Android reports the end after a cancel.
 */
using Android.Animation;

namespace BelteZo.Droid.Controls.Tooltip
{
    class AnimatorListener : Java.Lang.Object, Animator.IAnimatorListener
    {
        private readonly IAnimatorListenerCallback _callback;

        public AnimatorListener(IAnimatorListenerCallback callback)
        {
            _callback = callback;
        }

        #region Animator.IAnimatorListener

        public void OnAnimationStart(Animator animation)
        {
        }

        public void OnAnimationCancel(Animator animation)
        {
        }

        public void OnAnimationRepeat(Animator animation)
        {
        }

        public void OnAnimationEnd(Animator animation)
        {
            _callback?.OnAnimationEnd(animation);
        }

        #endregion
    }
}
