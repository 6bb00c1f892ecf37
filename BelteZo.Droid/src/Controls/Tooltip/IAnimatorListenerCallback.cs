/*
 * Internal callback contract that receives the Animator whose animation ended.
 */
using Android.Animation;

namespace BelteZo.Droid.Controls.Tooltip
{
    internal interface IAnimatorListenerCallback
    {
        void OnAnimationEnd(Animator animation);
    }
}
