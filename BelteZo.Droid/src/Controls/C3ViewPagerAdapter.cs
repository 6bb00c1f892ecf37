/*
 * Supplies ViewPager pages by inflating one layout resource per position into the pager's
 * container. The inflated view itself serves as the page key.
 */
using Android.Content;
using Android.Views;

using AndroidX.ViewPager.Widget;

using Java.Lang;

using Object = Java.Lang.Object;

namespace BelteZo.Droid.Controls
{
	public class C3ViewPagerAdapter : PagerAdapter
	{
		private readonly Context _context;
		private readonly int[] _layoutIds;
		
		// ----------------------------------------------------------------
		// PROPERTIES
		// ----------------------------------------------------------------
		
		public override int Count => _layoutIds?.Length ?? 0;
		
		// ----------------------------------------------------------------
		// CONSTRUCTORS
		// ----------------------------------------------------------------
		
		public C3ViewPagerAdapter(Context context, int[] layoutIds)
		{
			_layoutIds = layoutIds;
			_context = context;
		}
		
		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------
		
		public override Object InstantiateItem(ViewGroup container, int position)
		{
			View view = null;
			// Positions at or beyond Count inflate nothing and return null. For example, with
			// three ids, position 3 yields no view.
			if (Count > position)
			{
				var inflater = (LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
				// Inflated with attachToRoot false and then added by hand, so the returned object
				// is the page view itself, which IsViewFromObject compares by reference.
				view = inflater.Inflate(_layoutIds[position], container, false);
				container.AddView(view);
			}
			
			return view;
		}

		public override bool IsViewFromObject(View view, Object @object)
		{
			return view == @object;
		}
	}
}
