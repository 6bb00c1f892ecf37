/*
 * Hosts a paged dashboard carousel with one CarouselFragment per entry in CarouselCards, a page
 * indicator, optional auto-advance every four seconds, and a monitoring event each time a card is
 * seen. SetupControls pads the pager, builds its pages and creates the timer. The subscribe
 * override attaches the page-selected and timer handlers, and the unsubscribe override detaches
 * them in reverse order. The pager is built at most once. Tapping a card stops the timer.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Monitoring;
using BelteZo.Core.Modules.Dashboard;
using BelteZo.Core.Modules.Dashboard.Cards.Carousel;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.Dashboard.Cards.Carousel;
using BelteZo.Droid.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Timer = System.Timers.Timer;

namespace BelteZo.Droid.Core.Dashboard.Carousel
{
    public class CarouselCardFragment : FragmentBase<CarouselViewModel>
    {
        /// <summary>
        /// This is subtracted from the height returned by GetCarouselHeight when OnResume sizes the
        /// pager.
        /// </summary>
        const int CarouselViewPagerHeightOffset = 20;

        private FragmentViewPager _carouselViewPager;
        private CirclePageIndicator _circlePageIndicator;
        private Timer _carouselTimer;
        /// <summary>
        /// Index used by auto-advance. Only the timer handler changes it; user swipes do not.
        /// </summary>
        private Int32 _currentPage = default;

        protected override Int32 LayoutId => Resource.Layout.fragment_carousel_card;

        public CarouselCardFragment() : base()
        {
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _carouselViewPager = view.FindViewById<FragmentViewPager>(Resource.Id.vpCarousel);
            _circlePageIndicator = view.FindViewById<CirclePageIndicator>(Resource.Id.indicatorCircles);
        }

        protected override void OnViewModelPropertyChanged(String propertyName)
        {
            // Only a CarouselCards change triggers a rebuild attempt, and SetupViewPager ignores
            // that attempt once an adapter exists.
            if (propertyName == nameof(CarouselViewModel.CarouselCards))
            {
                SetupViewPager();
            }
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            if (_carouselViewPager != null)
            {
                // With clip-to-padding off and right padding from GetCarouselRightMargin (ratio
                // 0.0 here), page content draws into the padded area instead of being clipped
                // there.
                _carouselViewPager.SetClipToPadding(false);
                _carouselViewPager.SetPadding(left: 0,
                                                top: 0,
                                                right: CarouselHelpers.GetCarouselRightMargin(Activity, 0.0),
                                                bottom: 0);
                _carouselViewPager.PageMargin = 0;

                SetupViewPager();

                StartCarouselTimer();
            }
        }

        private void StartCarouselTimer()
        {
            // A null ViewModel yields false, so no timer is created and the Elapsed subscription
            // in SubscribeToViewEvents is skipped.
            var isAutoSliderEnabled = ViewModel?.IsAutoSliderEnabled ?? default;

            if (isAutoSliderEnabled)
            {
                _carouselTimer = new Timer();
                // Ticks come every 4000 ms. Setting Enabled to true starts the timer at once, and
                // it repeats because AutoReset defaults to true.
                _carouselTimer.Interval = 4000;
                _carouselTimer.Enabled = true;
            }
        }

        private void DoOnCarouselTimerElapsed(object sender, ElapsedEventArgs e)
        {
            const Int32 offset = 1;

            // A tick moves the carousel only when the host is a DashboardActivity that reports the
            // carousel in sight. Otherwise the tick is dropped.
            if (Activity is DashboardActivity dashboardActivity && dashboardActivity.IsCarouselInSight)
            {
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so the pager is
                // changed on the UI thread.
                Activity.RunOnUiThread(() =>
                {
                    // Wraps at the last page. With 3 pages the bound is 3 - 1 = 2, giving 0, 1, 2,
                    // then 0 again. If the pager or adapter is null, comparing with the null bound
                    // is false and the index resets to 0.
                    if (_currentPage < (_carouselViewPager?.Adapter?.Count - offset))
                    {
                        _currentPage++;
                    }
                    else
                    {
                        _currentPage = 0;
                    }

                    _carouselViewPager?.SetCurrentItem(_currentPage, true);
                });
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_carouselViewPager != null)
            {
                _carouselViewPager.PageSelected += CarouselViewPagerPageSelected;
            }

            if (_carouselTimer != null)
            {
                _carouselTimer.Elapsed += DoOnCarouselTimerElapsed;
            }

            _circlePageIndicator?.SubscribeToViewEvents();
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _circlePageIndicator?.UnsubscribeFromViewEvents();

            if (_carouselViewPager != null)
            {
                _carouselViewPager.PageSelected -= CarouselViewPagerPageSelected;
            }

            if (_carouselTimer != null)
            {
                _carouselTimer.Elapsed -= DoOnCarouselTimerElapsed;
            }

            base.UnsubscribeFromViewEvents();
        }

        public override void Cleanup()
        {
            _carouselViewPager?.Cleanup();
            _carouselViewPager = default;

            _circlePageIndicator?.Cleanup();
            _circlePageIndicator = default;

            _carouselTimer?.Dispose();

            base.Cleanup();
        }

        private void SetupViewPager()
        {
            if (ViewModel?.CarouselCards == null)
            {
                return;
            }

            // An existing adapter means the pages were already built, so later calls leave the
            // pager untouched.
            if (_carouselViewPager == null || _carouselViewPager.Adapter != null)
            {
                return;
            }

            var count = ViewModel?.CarouselCards?.Count ?? default;
            var fragments = new CarouselFragment[count];

            // With no cards, the pager and indicator are hidden and no adapter is set.
            if (count == default(Int32))
            {
                _carouselViewPager.Visibility = ViewStates.Gone;
                _circlePageIndicator.Visibility = ViewStates.Gone;
                return;
            }

            for (Int32 i = default; i < count; i++)
            {
                fragments[i] = CarouselFragment.NewInstance(ViewModel.CarouselCards[i], default, default);
                fragments[i].OnCarouselCardClickEventHandler += CarouselFragmentClicked;
            }

            _carouselViewPager.Setup(tabLayout: default,
                                     fragments: fragments,
                                     tabs: default);

            if (_carouselViewPager != null)
            {
                _carouselViewPager.SubscribeToViewEvents();

                // The first card is logged here because it is the page shown right after setup.
                // Later pages are logged in CarouselViewPagerPageSelected.
                if (ViewModel?.CarouselCards?.Any() == true)
                {
                    var parameters = new Dictionary<String, String>
                        {
                            { "CarouselCardId", ViewModel?.CarouselCards?[default(Int32)]?.Id },
                            { nameof(CarouselCardViewModel.CampaignId), ViewModel?.CarouselCards?[default(Int32)]?.CampaignId }
                        };

                    MonitoringHelpers.LogEvent("dashboard_carousel_banner_seen", parameters);
                }
            }

            // A limit of count - 1 keeps every card fragment alive. For example, 4 cards give a
            // limit of 3, so no page is destroyed when scrolled away.
            _carouselViewPager.OffscreenPageLimit = ViewModel.CarouselCards.Count() - 1;
        }

        private void CarouselFragmentClicked(object sender, EventArgs e)
        {
            // A tap on any card stops the auto-advance timer and disposes it.
            _carouselTimer?.Stop();
            _carouselTimer?.Dispose();
        }

        private void CarouselViewPagerPageSelected(object sender, AndroidX.ViewPager.Widget.ViewPager.PageSelectedEventArgs e)
        {
            // e.Position indexes CarouselCards directly, so this relies on the pages keeping the
            // order of the list they were built from.
            if (e != null && ViewModel?.CarouselCards?.Any() == true)
            {
                var parameters = new Dictionary<String, String>
                {
                    { "CarouselCardId", ViewModel?.CarouselCards?[e.Position]?.Id },
                    { nameof(CarouselCardViewModel.CampaignId), ViewModel?.CarouselCards?[e.Position]?.CampaignId }
                };

                MonitoringHelpers.LogEvent("dashboard_carousel_banner_seen", parameters);
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // The height is recomputed on every resume from GetCarouselHeight minus
            // CarouselViewPagerHeightOffset, with full parent width.
            _carouselViewPager.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, CarouselHelpers.GetCarouselHeight(Activity, default, default) - CarouselViewPagerHeightOffset);
        }
    }
}
