/*
 * A horizontal row of dot views that marks the current page of either a ViewPager or a ViewPager2.
 * SetupWithViewPager or SetupWithViewPager2 builds the dots and stores the pager, and
 * SubscribeToViewEvents then registers for page changes. Each selection repaints every dot with
 * the on or off drawable. For ViewPager2 the selection arrives through a
 * ViewPager2OnPageChangeCallback that forwards to OnPageSelected here.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using AndroidX.ViewPager2.Widget;
using LibraryResources = BelteZo.Droid.Resource;
using OrientationEnum = Android.Widget.Orientation;

namespace BelteZo.Droid.Controls
{
    public class CirclePageIndicator : LinearLayout, ViewPager.IOnPageChangeListener, IViewPager2OnPageChangeCallbackListener
    {
        private int _tabCount;
        private ViewPagerBase _viewPager;
        private ViewPager2 _viewPager2;
        private ViewPager2OnPageChangeCallback _viewPager2Callback;

        public CirclePageIndicator(Context context) : base(context) { }

        public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public CirclePageIndicator(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public CirclePageIndicator(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected CirclePageIndicator(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        #region OnPageChangeListener

        /// <summary>
        /// Only selection affects the dots, so scroll progress and scroll state changes are
        /// ignored.
        /// </summary>
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {

        }

        public void OnPageScrollStateChanged(int state)
        {

        }

        /// <summary>
        /// Example: with three dots and position 1, dots 0 and 2 get the off drawable and dot 1 the
        /// on drawable; a position outside 0 to _tabCount - 1 leaves every dot off.
        /// </summary>
        public void OnPageSelected(int position)
        {
            for (var i = 0; i < _tabCount; i++)
            {
                var child = GetChildAt(i);
                SelectTabAt(child, i == position);
            }
        }

        #endregion

        public void SetupWithViewPager(int tabCount, ViewPagerBase viewPager)
        {
            _viewPager = viewPager;
            SetupTabs(tabCount);
        }

        public void SetupWithViewPager2(int tabCount, ViewPager2 viewPager)
        {
            _viewPager2 = viewPager;
            SetupTabs(tabCount);
        }

        public void SubscribeToViewEvents() {
            _viewPager?.AddOnPageChangeListener(this);

            // Any earlier callback is unregistered and replaced, so repeated subscription keeps a
            // single callback on the pager.
            if (_viewPager2 != null) {
                if (_viewPager2Callback != null)
                    _viewPager2.UnregisterOnPageChangeCallback(_viewPager2Callback);

                _viewPager2Callback = new ViewPager2OnPageChangeCallback(this);
                _viewPager2.RegisterOnPageChangeCallback(_viewPager2Callback);
            }
        }

        public void UnsubscribeFromViewEvents() {
            _viewPager?.RemoveOnPageChangeListener(this);

            if (_viewPager2Callback != null)
                _viewPager2?.UnregisterOnPageChangeCallback(_viewPager2Callback);
        }

        /// <summary>
        /// Unsubscribes before clearing the pager references, because afterwards there would be no
        /// pager to unregister from.
        /// </summary>
        public void Cleanup() {
            UnsubscribeFromViewEvents();

            _viewPager = null;
            _viewPager2 = null;
        }

        private void SelectTabAt(View tab, bool selected)
        {
            tab.Background = Helpers.ResourceHelpers.GetDrawable(Context, selected ? LibraryResources.Drawable.iconcirclepageindicatoron : LibraryResources.Drawable.iconcirclepageindicatoroff);
        }

        /// <summary>
        /// Removes old dots first, so calling setup again rebuilds the row rather than appending to
        /// it. The first dot starts selected whatever the pager's current page is, and each dot is
        /// 24 by 8 dp converted to pixels.
        /// </summary>
        private void SetupTabs(int tabCount)
        {
            RemoveAllViews();

            _tabCount = tabCount;
            Orientation = OrientationEnum.Horizontal;
            LayoutTransition = new LayoutTransition();

            for (var i = 0; i < tabCount; i++)
            {
                var dot = new View(Context);
                SelectTabAt(dot, i == 0);

                var itemWidth = Helpers.DisplayHelpers.ConvertDpToPixelsByXdpi(Context, 24);
                var itemHeight = Helpers.DisplayHelpers.ConvertDpToPixelsByXdpi(Context, 8);

                AddView(dot, new ViewGroup.LayoutParams(itemWidth, itemHeight));
            }
        }
    }
}
