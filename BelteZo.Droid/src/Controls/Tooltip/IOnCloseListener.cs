/*
 * Listener contract that receives the closed Tooltip instance through OnClose.
 */
namespace BelteZo.Droid.Controls.Tooltip
{
    public interface IOnCloseListener
    {
        void OnClose(Tooltip tooltip);
    }
}
