/*
 * A ViewPager whose swiping can be switched off. While disabled it neither handles nor intercepts
 * touches, so touches pass on to the child views and no page drag starts.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

using AndroidX.ViewPager.Widget;

namespace BelteZo.Droid.Controls
{
	public class NonSwipeableViewPager : ViewPager
	{
		/// <summary>
		/// Only the Context-and-attributes constructor sets this to true. The Java-reference
		/// constructor leaves it false, so paging starts out disabled there.
		/// </summary>
		private bool _enabled;

		public NonSwipeableViewPager(IntPtr handle, JniHandleOwnership transfer)
			: base(handle, transfer)
		{
		}

		public NonSwipeableViewPager(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			_enabled = true;
		}

		// ----------------------------------------------------------------
		// Events
		// ----------------------------------------------------------------

		public override bool OnTouchEvent(MotionEvent e)
		{
			return _enabled && base.OnTouchEvent(e);
		}

		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			return _enabled && base.OnInterceptTouchEvent(ev);
		}

		// ----------------------------------------------------------------
		// PUBLIC API
		// ----------------------------------------------------------------

		public void SetPagingEnabled(bool enabled)
		{
			_enabled = enabled;
		}
	}
}
