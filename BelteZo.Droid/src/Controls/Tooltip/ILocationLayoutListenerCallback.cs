/*
 * Internal callback contract with one parameterless OnLocationLayout notification.
 */
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip
{
    internal interface ILocationLayoutListenerCallback
    {
        void OnLocationLayout();
    }
}
