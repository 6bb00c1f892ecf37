/*
 * Internal callback contract with one parameterless OnShowLayout notification.
 */
namespace BelteZo.Droid.Controls.Tooltip
{
    internal interface IShowLayoutListenerCallback
    {
        void OnShowLayout();
    }
}
