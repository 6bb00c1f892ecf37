/*
 * A ViewPager2 adapter whose page count is fixed at construction and whose pages come from a
 * factory, called with each position as the pager needs it.
 */
using System;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Adapter;

namespace BelteZo.Droid.Controls
{
    public class FragmentStateAdapterEx : FragmentStateAdapter
    {
        private readonly Func<int, Fragment> _fragmentFactory;
        private readonly int _itemCount;

        public FragmentStateAdapterEx(Func<int, Fragment> fragmentFactory, int itemCount, FragmentActivity fragmentActivity) : base(fragmentActivity)
        {
            _fragmentFactory = fragmentFactory;
            _itemCount = itemCount;
        }

        public override int ItemCount => _itemCount;

        public override Fragment CreateFragment(int position)
        {
            return _fragmentFactory(position);
        }
    }
}
