/*
 * Listener contract that receives the shown Tooltip instance through OnShow.
 */
namespace BelteZo.Droid.Controls.Tooltip
{
    public interface IOnShowListener
    {
        void OnShow(Tooltip tooltip);
    }
}
