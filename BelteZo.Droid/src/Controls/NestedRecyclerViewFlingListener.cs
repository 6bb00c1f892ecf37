/*
 * Forwards each fling's velocity to the nested-scrolling parent of the wrapped list, reported as
 * not consumed. It returns false so the list still runs its own fling.
 */
using AndroidX.RecyclerView.Widget;

using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
	internal class NestedRecyclerViewFlingListener : RecyclerView.OnFlingListener
	{
		private readonly RecyclerView _recyclerView;

		public NestedRecyclerViewFlingListener(RecyclerView recyclerView)
		{
			_recyclerView = recyclerView;
		}

		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------

		public override bool OnFling(int velocityX, int velocityY)
		{
			if (SdkVersionHelpers.RunningAboveApi19())
			{
				_recyclerView?.DispatchNestedFling(velocityX, velocityY, false);
			}

			return false;
		}
	}
}
