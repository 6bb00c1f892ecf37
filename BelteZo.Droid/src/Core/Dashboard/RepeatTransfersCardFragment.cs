/*
 * Shows repeat transfers as a paged card with a progress bar until data arrives. SetupControls
 * shows the progress bar and outer layout and hides the pager. When RepeatTransfers changes,
 * SetupViewPager builds one RepeatTransferFragment per entry and then swaps the progress bar for
 * the pager. A null or empty list hides the outer layout, and a pager that already has an adapter
 * is never rebuilt.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelteZo.Core.Modules.Dashboard;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using System;
using System.Linq;
using System.Timers;

namespace BelteZo.Droid.Core.Dashboard
{
    public class RepeatTransfersCardFragment : FragmentBase<RepeatTransfersViewModel>
    {
        /// <summary>
        /// Passed to GetCarouselRightMargin for this pager's right padding, where the carousel card
        /// passes 0.0.
        /// </summary>
        private const double PEAK_RATIO = 0.3;

        private FrameLayout _repeatTransfersLayout;
        private FragmentViewPager _repeatTransfersViewPager;
        private ProgressBar _progressBar;

        protected override int LayoutId => Resource.Layout.fragment_repeat_transfers_card;

        public RepeatTransfersCardFragment() : base()
        {
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _repeatTransfersLayout = view.FindViewById<FrameLayout>(Resource.Id.rlMainLayout);
            _repeatTransfersViewPager = view.FindViewById<FragmentViewPager>(Resource.Id.vpRepeatTransfers);

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.pb_Bar);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            UIHelpers.SetVisible(_progressBar, true, false);
            UIHelpers.SetVisible(_repeatTransfersLayout, true, false);

            if (_repeatTransfersViewPager != null)
            {
                UIHelpers.SetVisible(_repeatTransfersViewPager, false, false);
                // With clip-to-padding off, pages can draw into the right padding. PageMargin adds
                // the welcome-card margin dimension between pages.
                _repeatTransfersViewPager.SetClipToPadding(false);
                _repeatTransfersViewPager.SetPadding(left: 0,
                                                        top: 0,
                                                        right: CarouselHelpers.GetCarouselRightMargin(Activity, PEAK_RATIO),
                                                        bottom: 0);
                // GetDimension returns a float, and Convert.ToInt32 rounds it to the nearest
                // integer.
                _repeatTransfersViewPager.PageMargin = Convert.ToInt32(Resources.GetDimension(Resource.Dimension.welcome_card_left_right_margin));
            }
        }

        public override void Cleanup()
        {
            _repeatTransfersViewPager?.Cleanup();
            _repeatTransfersViewPager = default;
            _progressBar = default;

            base.Cleanup();
        }

        protected override void OnViewModelPropertyChanged(String propertyName)
        {
            if (propertyName == nameof(RepeatTransfersViewModel.RepeatTransfers))
            {
                SetupViewPager();
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // Every resume resets the pager to full width and content height.
            _repeatTransfersViewPager.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        private void SetupViewPager()
        {
            // A null list hides the outer layout and stops here, so no pager is built.
            if (ViewModel?.RepeatTransfers == null)
            {
                UIHelpers.SetVisible(_repeatTransfersLayout, false, false);
                return;
            }

            if (_repeatTransfersViewPager == null || _repeatTransfersViewPager.Adapter != null)
            {
                return;
            }

            var count = ViewModel?.RepeatTransfers?.Count ?? default;

            // Visibility follows the count. Zero hides the outer layout and returns before
            // building; any positive count keeps it shown.
            UIHelpers.SetVisible(_repeatTransfersLayout, count > default(Int32), false);

            if (count == default)
            {
                return;
            }

            var fragments = new RepeatTransferFragment[count];

            for (var i = default(Int32); i < count; i++)
            {
                fragments[i] = RepeatTransferFragment.NewInstance(ViewModel.RepeatTransfers[i]);
            }

            _repeatTransfersViewPager.Setup(tabLayout: default,
                                             fragments: fragments,
                                             tabs: default);
            // A limit of count - 1 keeps every page alive. For example, 5 entries give a limit of
            // 4.
            _repeatTransfersViewPager.OffscreenPageLimit = ViewModel.RepeatTransfers.Count() - 1;

            // The progress bar goes away and the pager appears only after the adapter is set, so
            // the pager is not shown before it has pages.
            UIHelpers.SetVisible(_progressBar, false, false);
            UIHelpers.SetVisible(_repeatTransfersViewPager, true, false);
        }
    }
}
