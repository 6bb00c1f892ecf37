/*
 * Runs a fixed-length onboarding carousel in a ViewPager2. It builds one OnboardingFragment per
 * page only when that page is first needed, and keeps them in an array sized by
 * Globals.GetOnboardingScreensCount(). A one-second timer counts how long the user stays on the
 * current page. Each Continue press logs an event for the page being left, with that count as
 * "Time", then moves to the next page and resets the counter. On the last page Continue runs the
 * view model's ContinueAsyncCommand instead and tears the timer down.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using AndroidX.ViewPager2.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System.Timers;
using Android.Content;
using Timer = System.Timers.Timer;

namespace BelteZo.Droid.Core.Onboarding
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class OnboardingActivity : ActivityBase<OnboardingViewModel>
    {
        #region Properties

        protected override int LayoutId => Resource.Layout.activity_onboarding;

        #endregion

        #region Fields

        /// <summary>
        /// Cache of created pages, indexed by page position. A slot stays null until the adapter
        /// asks GetFragment for that position, and the whole array is set to null in OnDestroy.
        /// </summary>
        private OnboardingFragment[] _fragments = new OnboardingFragment[Globals.GetOnboardingScreensCount()];

        private ViewPager2 _fragmentViewPager;

        private Timer _screenTimer;
        /// <summary>
        /// Seconds spent on the current page. Each timer tick adds one, and it goes back to zero
        /// when the page changes or the timer is cleaned up.
        /// </summary>
        private int _elapsedScreenTime;

        #endregion

        #region Constructor

        public OnboardingActivity()
        {
        }

        public OnboardingActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Methods

        protected override void FindControls()
        {
            base.FindControls();

            _fragmentViewPager = FindViewById<ViewPager2>(Resource.Id.fragmentViewPager);
        }

        /// <summary>
        /// Only stops and drops the screen timer. Base is not called, so the default back handling
        /// does not run from here.
        /// </summary>
        public override void OnBackPressed()
        {
            CleanupTimer();
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetupViewPager();
            ContinueButton.SetText(LocalizationHelpers.GetString("Next"));

            // Setup screen timer
            CreateTimer();
            StartOrResetTimer();
        }

        /// <summary>
        /// Lets each created page release its own resources; null slots are pages the adapter never
        /// requested. The array is then dropped, so GetFragment cannot be used after this.
        /// </summary>
        protected override void OnDestroy()
        {
            if (_fragments is not null)
            {
                foreach (var item in _fragments)
                    item?.Cleanup();
            }

            _fragments = null;

            base.OnDestroy();
        }

        protected override void OnContinue()
        {
            if(_fragmentViewPager == null)
            {
                return;
            }

            // Example with a count of six: on page 5 (the last, zero-based) the view model
            // continues. On page 4 the event for page 4 is logged, page 5 is shown and the button
            // text becomes GoToLogin.
            int currentItem = _fragmentViewPager.CurrentItem;
            if (currentItem == Globals.GetOnboardingScreensCount() - 1)
            {
                // The event is logged before CleanupTimer so it still carries the seconds spent on
                // the last page.
                ViewModel?.ContinueAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
                LogEvvaDorEventBasedOnCurrentItem(currentItem);
                CleanupTimer();
                return;
                
            }
            else if(currentItem == 1)
            {
                // Leaving page 1 is where page 2 is adjusted for the no-loyalty case, before it
                // scrolls into view.
                UpdateLoyaltyFragment();
            }

            LogEvvaDorEventBasedOnCurrentItem(currentItem);
            ++currentItem;

            _fragmentViewPager?.SetCurrentItem(currentItem, true);

            // Restart the timer for the new screen
            StartOrResetTimer();

            if (currentItem == Globals.GetOnboardingScreensCount() - 1)
            {
                ContinueButton.SetText(LocalizationHelpers.GetString("GoToLogin"));
            }
        }

        /// <summary>
        /// Clears the pager and the timer before base cleanup. CleanupTimer still works if
        /// OnBackPressed or a last-page Continue has already dropped the timer.
        /// </summary>
        protected override void Cleanup()
        {
            _fragmentViewPager = null;
            CleanupTimer();
            base.Cleanup();
        }

        /// <summary>
        /// Factory handed to the pager adapter. It returns the cached fragment for a position and
        /// creates it on the first request; a position outside the array throws.
        /// </summary>
        private AndroidX.Fragment.App.Fragment GetFragment(int position)
        {
            if (_fragments[position] is null)
            {
                _fragments[position] = OnboardingFragment.NewInstance(position);
            }
            return _fragments[position];
        }

        private void SetupViewPager()
        {
            if (_fragmentViewPager is null)
            {
                return;
            }

            _fragmentViewPager.Adapter = new FragmentStateAdapterEx(GetFragment, Globals.GetOnboardingScreensCount(), this);
        }

        private void CreateTimer()
        {
            // Creating the timer only once means repeated setup reuses the same timer and never
            // subscribes OnTimerElapsed twice.
            if (_screenTimer is not null)
                return;

            // Interval is in milliseconds, so each Elapsed tick adds one second to
            // _elapsedScreenTime.
            _screenTimer = new Timer
            {
                Interval = 1000
            };
            _screenTimer.Elapsed += OnTimerElapsed;
        }

        private void StartOrResetTimer()
        {
            // Disabling first stops ticks while the counter is zeroed, and re-enabling starts a
            // fresh one-second interval. With no timer (after CleanupTimer) only the counter is
            // reset.
            EnableOrDisableTimer(false);
            _elapsedScreenTime = 0;
            EnableOrDisableTimer(true);
        }

        private void EnableOrDisableTimer(bool isEnabled)
        {
            if (_screenTimer is not null)
                _screenTimer.Enabled = isEnabled;
        }

        /// <summary>
        /// System.Timers.Timer raises this on a thread-pool thread, not the UI thread.
        /// </summary>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            _elapsedScreenTime++;
        }

        private void CleanupTimer()
        {
            EnableOrDisableTimer(false);
            _elapsedScreenTime = 0;

            // Unsubscribing before dropping the reference stops this handler from being called
            // again. A later CreateTimer would build a new timer.
            if (_screenTimer is not null)
                _screenTimer.Elapsed -= OnTimerElapsed;

            _screenTimer = null;
        }

        private void LogEvvaDorEventBasedOnCurrentItem(int currentItem)
        {
            string eventName = string.Empty;
            // Maps pages 0 through 5 to their analytics event names. Any other page gets an empty
            // name and nothing is logged.
            switch (currentItem)
            {
                case 0:
                    eventName = "signup_seeyouratmpin_next";
                    break;

                case 1:
                    eventName = "signup_keepaccountsafe_next";
                    break;

                case 2:
                    eventName = "signup_firstfree_next";
                    break;

                case 3:
                    eventName = "signup_avoidfees_next";
                    break;

                case 4:
                    eventName = "signup_smsalerts_next";
                    break;

                case 5:
                    eventName = "signup_withoutcash_next";
                    break;

                default:
                    eventName = string.Empty;
                    break;
            }

            if (string.IsNullOrEmpty(eventName))

                return;

            //Log event in EvvaDor
            Dictionary<string, string> eventProperties = new Dictionary<string, string>
            {
                { "Time", _elapsedScreenTime.ToString() }
            };
            ViewModel?.EventTracker?.Log(eventName, eventProperties);
        }

        private void UpdateLoyaltyFragment()
        {
            bool isNoLoyaltyEnabled = ViewModel?.IsNoLoyaltyEnabled ?? false;
            if (!isNoLoyaltyEnabled)
                return;

            // Index 2 is the page shown after page 1. If the adapter has not created it yet, there
            // is nothing to update and the method returns.
            OnboardingFragment fragment = _fragments[2];

            if (fragment == null)
                return;
            fragment.UpdateDetailsForNoLoyalty();
        }

        #endregion
    }
}
