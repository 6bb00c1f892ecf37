/*
 * A RecyclerView that opts out of nested scrolling as soon as it is created. When
 * RunningAboveApi21 is true it switches nested scrolling off. When only RunningAboveApi19 is true
 * it installs a fling listener that passes each fling on to the nested-scrolling parent. Cleanup
 * detaches that listener.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;

using AndroidX.RecyclerView.Widget;

using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
	public class NestedRecyclerView : RecyclerView
	{
		private NestedRecyclerViewFlingListener _flingListener;

		// ----------------------------------------------------------------
		// CONSTRUCTORS
		// ----------------------------------------------------------------

		public NestedRecyclerView(Context context) : base(context)
		{
			DisableNestedScrolling();
		}

		public NestedRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			DisableNestedScrolling();
		}

		protected NestedRecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
			// The Java-reference constructor applies the same setting, so instances re-wrapped
			// from Java behave the same way.
			DisableNestedScrolling();
		}

		// ----------------------------------------------------------------
		// PUBLIC API
		// ----------------------------------------------------------------

		public void Cleanup()
		{
			RemoveFlingListener();
		}

		// ----------------------------------------------------------------
		// PRIVATE API
		// ----------------------------------------------------------------

		private void DisableNestedScrolling()
		{
			if (SdkVersionHelpers.RunningAboveApi21())
			{
				NestedScrollingEnabled = false;
			}
			else if (SdkVersionHelpers.RunningAboveApi19())
			{
				AddFlingListener();
			}
		}

		private void AddFlingListener()
		{
			// RemoveFlingListener also clears the field, so the check below always creates a new
			// listener.
			RemoveFlingListener();

			if (_flingListener is null)
			{
				_flingListener = new NestedRecyclerViewFlingListener(this);
			}

			SetOnFlingListener(_flingListener);
		}

		private void RemoveFlingListener()
		{
			SetOnFlingListener(null);
			_flingListener = null;
		}
	}
}
