/*
 * Internal callback contract with one parameterless OnAnimationLayout notification.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    internal interface IAnimationLayoutListenerCallback
    {
        void OnAnimationLayout();
    }
}
