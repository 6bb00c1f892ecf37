/*
 * Internal callback contract with one parameterless OnIndicatorLayout notification.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    internal interface IIndicatorLayoutListenerCallback
    {
        void OnIndicatorLayout();
    }
}
