/*
 * Listener contract that receives the dismissed Tooltip instance through OnDismiss.
 */
namespace BelteZo.Droid.Controls.Tooltip
{
    public interface IOnDismissListener
    {
        void OnDismiss(Tooltip tooltip);
    }
}
