/*
 * Pages a tab layout through a fixed list of layout resources, showing one inflated view per tab.
 * Setup stores the layout ids and hands the tab styling to the shared base setup. SetupAdapter
 * builds a C3ViewPagerAdapter over those same ids, so the ids have to be stored before the adapter
 * is created. Cleanup drops the ids and then runs the base teardown.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;

using Google.Android.Material.Tabs;

namespace BelteZo.Droid.Controls
{
	public class C3ViewPager : ViewPagerBase
	{
		/// <summary>
		/// Layout resource ids, one per page in tab order. The field is null before Setup and after
		/// Cleanup, and the adapter reports null as zero pages.
		/// </summary>
		private int[] _layoutIds;

		// ----------------------------------------------------------------
		// CONSTRUCTORS
		// ----------------------------------------------------------------

		public C3ViewPager(IntPtr handle, JniHandleOwnership transfer) 
			: base(handle, transfer)
		{
		}

		public C3ViewPager(Context context)
			: base(context)
		{
		}

		public C3ViewPager(Context context, IAttributeSet attributes)
			: base(context, attributes)
		{
		}

		// ----------------------------------------------------------------
		// PUBLIC API
		// ----------------------------------------------------------------

		public void Setup(TabLayout tabLayout,
						  int[] layoutIds,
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
			// Stored before the base setup so that an adapter created from it sees these ids
			// rather than null.
			_layoutIds = layoutIds;

			base.Setup(tabLayout, tabs, selectedTabTextTypeface, selectedTabTextColorResource, selectedTabBackgroundResource,
					   unselectedTabTextTypeface, unselectedTabTextColorResource, unselectedTabBackgroundResource, tabLayoutId, isPagingEnabled);
		}

		public override void Cleanup()
		{
			_layoutIds = null;
			
			base.Cleanup();
		}

		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------

		protected override void SetupAdapter(Context context)
		{
			// Each call builds a new adapter from the ids held at that moment, with the given
			// context used for inflating pages.
			Adapter = new C3ViewPagerAdapter(context, _layoutIds);
		}
	}
}
