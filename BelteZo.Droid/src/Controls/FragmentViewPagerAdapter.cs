/*
 * Exposes a list of fragments to a fragment pager by position and lets callers run each fragment's
 * own cleanup. Count and GetItem both treat a null list as empty, so the Java-reference
 * constructor, which sets no list, gives a pager with no pages.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;

using AndroidX.Fragment.App;

using BelteZo.Droid.Base;

namespace BelteZo.Droid.Controls
{
	public class FragmentViewPagerAdapter : FragmentPagerAdapter
	{
		private readonly IList<FragmentBase> _fragments;

		// ----------------------------------------------------------------
		// CONSTRUCTORS
		// ----------------------------------------------------------------

		public FragmentViewPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public FragmentViewPagerAdapter(FragmentManager fm, IList<FragmentBase> fragments) 
			: base(fm, BehaviorResumeOnlyCurrentFragment)
		{
			_fragments = fragments;
		}
		
		// ----------------------------------------------------------------
		// PROPERTIES
		// ----------------------------------------------------------------
		
		public override int Count => _fragments?.Count ?? 0;

		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------

		public override AndroidX.Fragment.App.Fragment GetItem(int position)
		{
			var count = _fragments?.Count ?? 0;

			// Positions out of range, including negative ones, return null instead of throwing.
			if (position >= 0 && position < count)
			{
				return _fragments[position];
			}

			return null;
		}

		// ----------------------------------------------------------------
		// PUBLIC API
		// ----------------------------------------------------------------

		public void Cleanup()
		{
			var fragmentsCount = Count;

			// Walks every position through GetItem; null entries are skipped by the conditional
			// call.
			for (int i = 0; i < fragmentsCount; i++)
			{
				(GetItem(i) as FragmentBase)?.Cleanup();
			}
		}
	}
}
