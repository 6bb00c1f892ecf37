/*
 * Callback contract that receives the selected page position as an index.
 */
namespace BelteZo.Droid.Controls;

public interface IViewPager2OnPageChangeCallbackListener
{
    void OnPageSelected(int position);
}
