/*
 * Internal callback contract with one parameterless OnDismissLayout notification.
 */
namespace BelteZo.Droid.Controls.Tooltip
{
    internal interface IAutoDismissListenerCallback
    {
        void OnDismissLayout();
    }
}
