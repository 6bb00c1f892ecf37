/*
 * Pages a tab layout through a fixed array of fragments and tells each fragment to start once its
 * page is shown. Setup stores the fragments, runs the base tab setup and then starts the fragment
 * at the current item; each later page selection starts the newly selected fragment. SetupAdapter
 * builds a FragmentViewPagerAdapter over the same array, using the hosting activity's fragment
 * manager. Cleanup has that adapter clean every fragment, then drops both references before the
 * base teardown.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;

using AndroidX.ViewPager.Widget;
using AndroidX.Fragment.App;

using BelteZo.Base;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;

using Google.Android.Material.Tabs;

namespace BelteZo.Droid.Controls
{
	public class FragmentViewPager : ViewPagerBase
	{
		/// <summary>
		/// Kept alongside Adapter so that Cleanup can reach the adapter's fragment cleanup.
		/// </summary>
		private FragmentViewPagerAdapter _adapter;
		private FragmentBase[] _fragments;

		// ----------------------------------------------------------------
		// CONSTRUCTORS
		// ----------------------------------------------------------------

		public FragmentViewPager(IntPtr handle, JniHandleOwnership transfer) 
			: base(handle, transfer)
		{
		}

		public FragmentViewPager(Context context)
			: base(context)
		{
		}

		public FragmentViewPager(Context context, IAttributeSet attributes)
			: base(context, attributes)
		{
		}

		// ----------------------------------------------------------------
		// PUBLIC API
		// ----------------------------------------------------------------

		public void Setup(TabLayout tabLayout,
						  FragmentBase[] fragments,
						  string[] tabs,
						  int selectedTabTextTypeface = Resource.Font.open_sans_semibold,
						  int selectedTabTextColorResource = Resource.Color.blueStatus,
						  int selectedTabBackgroundResource = Resource.Drawable.underline_blue,
						  int unselectedTabTextTypeface = Resource.Font.open_sans,
						  int unselectedTabTextColorResource = Resource.Color.grayText,
						  int unselectedTabBackgroundResource = Resource.Color.white,
						  int tabLayoutId = Resource.Layout.TabItemLayout,
						  bool isPagingEnabled = false)
		{
			_fragments = fragments;

			base.Setup(tabLayout, tabs, selectedTabTextTypeface, selectedTabTextColorResource, selectedTabBackgroundResource,
					   unselectedTabTextTypeface, unselectedTabTextColorResource, unselectedTabBackgroundResource, tabLayoutId, isPagingEnabled);

			// Starts the fragment of the page showing right after setup; pages chosen later are
			// started from OnPageSelected.
			StartFragment(CurrentItem);
		}

		public override void Cleanup()
		{
			_adapter?.Cleanup();
			_adapter = null;
			_fragments = null;
			
			base.Cleanup();
		}

		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------

		protected override void SetupAdapter(Context context)
		{
			// The context has to be an ActivityBase; any other context makes this cast throw.
			var activity = (ActivityBase)context;
			var fm = activity.SupportFragmentManager;
			
			_adapter = new FragmentViewPagerAdapter(fm, _fragments);
			Adapter = _adapter;
		}

		protected override void OnPageSelected(int position)
		{
			base.OnPageSelected(position);

			StartFragment(position);
		}

		// ----------------------------------------------------------------
		// PRIVATE API
		// ----------------------------------------------------------------

		private void StartFragment(int fragmentIndex)
		{
			try
			{
				// A null array, an index outside the array or a failure inside Start all end up in
				// the catch below.
				_fragments[fragmentIndex].Start();
			}
			catch (Exception ex)
			{
				// The error is reported in the background and not rethrown, so a failing fragment
				// does not break setup or paging.
				Container.Current.Resolve<IEventTrackingManager>().ErrorAsync(ex).FireAndForgetSafeAsync();
			}
		}
	}
}
