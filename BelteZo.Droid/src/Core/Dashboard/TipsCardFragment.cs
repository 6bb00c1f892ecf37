/*
 * Shows the dashboard tips as a horizontal pager with a dot indicator. SetupControls styles the
 * pager and sizes the indicator from the tip count. UpdateBindings fills the pager with one
 * TipFragment per tip view model the first time tips are available, and OnResume sets the pager
 * height according to the UI culture.
 */
using Android.Views;
using Android.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.Dashboard.Cards.Tips;
using BelteZo.Localization;
namespace BelteZo.Droid.Core.Dashboard
{
    public class TipsCardFragment : FragmentBase<TipsCardViewModel>
    {
        #region Fields

        private FragmentViewPager _tipsViewPager;
        private CirclePageIndicator _circlePageIndicator;
        #endregion
        #region Properties
        protected override int LayoutId => Resource.Layout.layout_dashboard_tips_card;
        #endregion

        #region CTOR
        public TipsCardFragment()
        {

        }
        #endregion

        #region Overrides
        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _tipsViewPager = view.FindViewById<FragmentViewPager>(Resource.Id.tipsViewPager);
            _circlePageIndicator = view.FindViewById<CirclePageIndicator>(Resource.Id.circlePageIndicator);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            if (_tipsViewPager != null)
            {
                // Right padding of 64 with clipping turned off lets the next page show at the
                // edge, with 8 between pages. The indicator gets 0 pages if the tips are not
                // loaded yet.
                _tipsViewPager.SetClipToPadding(clipToPadding: false);
                _tipsViewPager.SetPadding(0, 0, 64, 0);
                _tipsViewPager.PageMargin = 8;
                _circlePageIndicator?.SetupWithViewPager(ViewModel?.TipCellViewModels?.Count ?? default, _tipsViewPager);
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            SetupViewPager();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            _circlePageIndicator?.SubscribeToViewEvents();
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _circlePageIndicator?.UnsubscribeFromViewEvents();
            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Cleans up the pager and indicator and clears both fields before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _tipsViewPager?.Cleanup();
            _tipsViewPager = null;
            _circlePageIndicator?.Cleanup();
            _circlePageIndicator = null;
            base.Cleanup();
        }
        #endregion

        #region Private methods
        private void SetupViewPager()
        {
            if (ViewModel?.TipCellViewModels == null)
            {
                return;
            }

            // An existing adapter means the pager was already filled, so later binding updates do
            // not rebuild the pages.
            if (_tipsViewPager == null || _tipsViewPager.Adapter != null)
            {
                return;
            }
            var tipCellViewModels = ViewModel?.TipCellViewModels;
            int tipCellViewModelsCount = ViewModel?.TipCellViewModels?.Count ?? default;
            // Example: three tip view models give a three-element array, with each fragment built
            // from the view model at the same index.
            var fragments = new TipFragment[tipCellViewModelsCount];
            for (int i = 0; i < tipCellViewModelsCount; i++)
            {
                fragments[i] = TipFragment.NewInstance(tipCellViewModels[i]);
            }
            _tipsViewPager.Setup(null, fragments, null, Resource.Font.bold, Resource.Color.black, Resource.Drawable.main_btn_active,
                Resource.Font.medium, Resource.Color.gray_light, Resource.Drawable.main_tint_btn_next, Resource.Layout.layout_viewpager_next_previous, true);
            // Pager events are subscribed right after the pages are set up, within the same
            // one-time path.
            _tipsViewPager.SubscribeToViewEvents();
        }
        #endregion
        public override void OnResume()
        {
            base.OnResume();
            // The height in pixels is 550 when the current culture is "ml" or "ta", ignoring case,
            // and 450 otherwise. It is reapplied on every resume, replacing the pager's layout
            // parameters with a full-width LinearLayout set.
            var heightPx = StringsHelpers.EqualsCI(LocalizationHelpers.CurrentCulture, "ml")
                        || StringsHelpers.EqualsCI(LocalizationHelpers.CurrentCulture, "ta") ? 550 : 450;
            _tipsViewPager.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, heightPx);
        }
    }
}
