/*
 * Adapts ViewPager2's page-change callback to a listener interface, forwarding only page
 * selections and doing nothing when the listener is null.
 */
using AndroidX.ViewPager2.Widget;

namespace BelteZo.Droid.Controls
{
    public class ViewPager2OnPageChangeCallback : ViewPager2.OnPageChangeCallback
    {
        private readonly IViewPager2OnPageChangeCallbackListener _listener;

        public ViewPager2OnPageChangeCallback(IViewPager2OnPageChangeCallbackListener listener)
        {
            _listener = listener;
        }

        public override void OnPageSelected(int position)
        {
            base.OnPageSelected(position);
            _listener?.OnPageSelected(position);
        }
    }
}
