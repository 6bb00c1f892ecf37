/*
 * Shows the app's start screen: a four-page carousel of IntroductivePageFragment pages that
 * advances on its own, login, sign-up and language buttons, and the app version. On creation it
 * asks Firebase Messaging for a push token. OnComplete stores that token and registers it with the
 * shared EvvaDor instance that SplashActivity creates, and OnCreate also starts the Facebook and
 * UXCam SDKs. SetupControls builds the pager and a System.Timers.Timer whose ticks run on a pool
 * thread and are passed to the UI thread to move the pager one page forward, wrapping to the
 * first. The timer runs while view events are subscribed and stops on unsubscribe, on the first
 * touch of the pager and on continue. Clicks and view model property changes are forwarded to view
 * model commands or refresh the busy state and the language label.
 */
using Android.App;
using Android.Gms.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Widget;
using Com.Evvador.Android.Sdk;
using Com.UXCam;
using Com.Uxcam.Datamodel;
using Firebase.Messaging;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Monitoring;
using BelteZo.Localization;
using BelteZo.Models.MultiLanguage;
using System;
using System.Threading.Tasks;
using System.Timers;
using Xamarin.Facebook;
using static Android.Views.View;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;
using Timer = System.Timers.Timer;

namespace BelteZo.Droid.Core.Start
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Exported = true)]
    [MetaData("com.facebook.sdk.ApplicationName", Value = "@string/facebook_app_name")]
    [MetaData("com.facebook.sdk.AdvertiserIDCollectionEnabled", Value = "true")]

    public class IntroductivePageActivity : ActivityBase<BelteZo.Core.Modules.Start.IntroductivePageViewModel>, IOnCompleteListener
    {
        #region Fields

        private ViewPager2 _fragmentViewPager;
        /// <summary>
        /// Created lazily by SetupViewPagerTimer and shared by the start, stop and cleanup helpers;
        /// it is null again after CleanupViewPagerTimer.
        /// </summary>
        private Timer _timer;
        private CirclePageIndicator _circlePageIndicator;
        private TextView _signupHelpTextView;
        private ButtonWithSpinner _signupButton;
        private TextView _appVersionTextView;
        private TextView _changeLanguageTextView;
        /// <summary>
        /// Becomes true only after SetupViewPager has given the pager an adapter; until then
        /// StartViewPagerTimer creates the timer but leaves it disabled.
        /// </summary>
        private bool _canEnableViewPagerTimer;

        #endregion Fields

        #region Fields

        /// <summary>
        /// Number of carousel pages; it sizes _fragments, the adapter and the page indicator, and
        /// ShowNextSignUpScreen wraps after index FragmentsCount - 1.
        /// </summary>
        internal const int FragmentsCount = 4;

        #endregion Fields

        #region Overridden properties

        protected override int LayoutId => Resource.Layout.activity_introductive_page;

        #endregion Overridden properties

        #region Protected methods

        protected override int GetToolbarLayoutId()
        {
            return -1;
        }

        #endregion Protected methods

        /// <summary>
        /// Cache of created pages indexed by position; slots stay null until GetFragmentAtIndex
        /// first builds them, and the whole array is dropped in OnDestroy.
        /// </summary>
        private IntroductivePageFragment[] _fragments = new IntroductivePageFragment[FragmentsCount];

        #region Constructors

        public IntroductivePageActivity()
        {
        }

        public IntroductivePageActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion Constructors

        #region Overridden methods

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // Reruns on every binding refresh so the language label follows the view model's
            // current language.
            UpdateAppLanguage();
        }

        protected override void OnDestroy()
        {
            // Only pages that were actually built receive Cleanup; null slots are skipped by the
            // null-conditional call before the array itself is released.
            if (_fragments != null)
            {
                foreach (var fragment in _fragments)
                    fragment?.Cleanup();
            }
            _fragments = null;

            base.OnDestroy();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // The busy state combines IsBusy and LoadingRemoteConfiguration, so a change to
                // the latter re-evaluates it with the current IsBusy value.
                case nameof(ViewModel.LoadingRemoteConfiguration):
                    SetIsBusyViewState(ViewModel?.IsBusy);
                    return;

                case nameof(ViewModel.Language):
                    UpdateAppLanguage();
                    return;
            }
        }

        /// <summary>
        /// Back presses go to OnGoBack, which is empty here, so the back button does nothing on
        /// this screen.
        /// </summary>
        public override void OnBackPressed()
        {
            OnGoBack();
        }

        /// <summary>
        /// Falls back to the view model's continue command; wrapping it in RunOnUiThread lets
        /// callers invoke this from any thread.
        /// </summary>
        public void OnBiometricsLoginFail()
        {
            RunOnUiThread(() =>
            {
                ViewModel?.ContinueAsyncCommand?.ExecuteAsync();
            });
        }

        protected override void OnGoBack()
        {
        }

        /// <summary>
        /// Receives the Firebase Cloud Messaging token requested in OnCreate. A failed task or a
        /// blank token leaves the stored token and EvvaDor registration untouched.
        /// </summary>
        public void OnComplete(Android.Gms.Tasks.Task task)
        {
            if (task.IsSuccessful)
            {
                var token = task.Result.ToString();
                if (string.IsNullOrWhiteSpace(token))
                    return;

                // The token is stored before the channel setup, so it is kept locally even if one
                // of the EvvaDor calls below throws.
                PushNotificationHelpers.PushNotificationToken = token;

                #region Evvador FCM Config setup
                // The channel group is created before the channel because the channel is attached
                // to it through evvadorChannelGroupId.
                var evvadorChannelGroupId = "DraraRix";
                var evvadorChannelGroupName = "DraraRix";
                var evvadorChannelId = "DraraRix_Evvador_Notification_ID";
                var evvadorChannelName = "DraraRix_Notification_Channel";
                var evvadorChannelDescription = "Channel used to send push notifications for Drararix app";

                //Create Notification channel group 
                EvvaDorAPI.CreateNotificationChannelGroup(this.ApplicationContext, evvadorChannelGroupId, evvadorChannelGroupName);
                //Create Notification channel
                EvvaDorAPI.CreateNotificationChannel(this.ApplicationContext, evvadorChannelId, evvadorChannelName, evvadorChannelDescription, 5, evvadorChannelGroupId, true);
                
                // The EvvaDor instance is created in SplashActivity; if it is still null here,
                // the token is kept locally but not sent to EvvaDor.
                if (AndroidEvvaDorEventTracker.EvvaDorApiInstance != null)
                    AndroidEvvaDorEventTracker.EvvaDorApiInstance.PushFcmRegistrationId(token, true);
                #endregion
            }
        }

        #endregion Overridden methods

        #region Lifecycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The token request is asynchronous; its result arrives later in OnComplete, which
            // this activity implements as the listener.
            FirebaseMessaging.Instance.GetToken().AddOnCompleteListener(this);

            // The application id is assigned before SdkInitialize so that initialization sees it.
            FacebookSdk.ApplicationId = "YOUR_FACEBOOK_APP_ID";

            FacebookSdk.SdkInitialize(ApplicationContext);
            // UXCam integration
            UXCam.OptIntoVideoRecording();
            // Video recording is opted into before the UXCam session is started with this
            // configuration.
            UXConfig uXConfig = new UXConfig
                    .Builder("YOUR_UXCAM_APP_KEY")
                    .Build();
            UXCam.StartWithConfiguration(uXConfig);
        }

        #endregion Lifecycle

        #region Overridden methods

        protected override void FindControls()
        {
            base.FindControls();
            _signupHelpTextView = FindViewById<TextView>(Resource.Id.signupHelpTextView);
            _signupButton = FindViewById<ButtonWithSpinner>(Resource.Id.signupButton);
            _fragmentViewPager = FindViewById<ViewPager2>(Resource.Id.fragmentViewPager);
            _circlePageIndicator = FindViewById<CirclePageIndicator>(Resource.Id.circlePageIndicator);
            _appVersionTextView = FindViewById<TextView>(Resource.Id.appVersionTextView);
            _changeLanguageTextView = FindViewById<TextView>(Resource.Id.changeLanguageTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("Login"));
            UIHelpers.SetText(_signupHelpTextView, LocalizationHelpers.GetString("SignupCTAHelp"));
            UIHelpers.SetText(_signupButton, LocalizationHelpers.GetString("SignupCTA"));
            // SetupViewPager already creates and enables the timer, so the SetupViewPagerTimer
            // call that follows finds the timer in place and returns.
            SetupViewPager();
            SetupViewPagerTimer();

            UIHelpers.SetText(_appVersionTextView, "v" + BelteZo.Base.Services.Essentials.VersionTracking.GetCurrentVersionFull());
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            // A null isBusy or a missing view model counts as busy. Example: with isBusy false and
            // LoadingRemoteConfiguration true, the continue button is disabled and shows its
            // spinner; only false for both enables it with no spinner.
            bool busy = isBusy ?? true;
            bool busyRemoteConfiguration = ViewModel?.LoadingRemoteConfiguration ?? true;

            if (ContinueButton != null)
            {
                UIHelpers.SetEnabled(ContinueButton, !busy && !busyRemoteConfiguration);
                ContinueButton.SetIsBusy(busy || busyRemoteConfiguration);
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(_signupButton, RegisterButtonOnClick);
            UIHelpers.BindClick(_changeLanguageTextView, ChangeLanguageTextViewOnClick);
            // This handler removes itself on the first touch; see OnViewPagerTouch.
            if (_fragmentViewPager != null)
                _fragmentViewPager.Touch += OnViewPagerTouch;

            _circlePageIndicator?.SubscribeToViewEvents();

            // Starting here resumes auto-advance whenever view events are subscribed again,
            // including after a touch stopped it.
            StartViewPagerTimer();
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // The timer is stopped first so that no tick moves the pager while the handlers are
            // being detached.
            StopViewPagerTimer();

            UIHelpers.UnbindClick(_changeLanguageTextView, ChangeLanguageTextViewOnClick);
            UIHelpers.UnbindClick(_signupButton, RegisterButtonOnClick);
            if (_fragmentViewPager != null)
                _fragmentViewPager.Touch -= OnViewPagerTouch;

            _circlePageIndicator?.UnsubscribeFromViewEvents();
            
            base.UnsubscribeFromViewEvents();
        }

        protected override void Cleanup()
        {
            // Disables the timer and detaches its handler before the views it updates are
            // released.
            CleanupViewPagerTimer();

            _signupHelpTextView = null;
            _signupButton = null;
            _circlePageIndicator?.Cleanup();
            _circlePageIndicator = null;
            _fragmentViewPager = null;
            _appVersionTextView = null;

            base.Cleanup();
        }

        protected override void OnContinue()
        {
            // Stops the carousel so pages no longer move while the continue flow runs.
            StopViewPagerTimer();
            base.OnContinue();
        }

        #endregion Overridden methods

        #region Event handlers
        private void OnViewPagerTouch(object sender, TouchEventArgs e)
        {
            // A user touch ends auto-advance and unhooks this handler, so later touches do nothing
            // here; both the timer and the handler come back on the next SubscribeToViewEvents.
            StopViewPagerTimer();
            if (_fragmentViewPager != null)
                _fragmentViewPager.Touch -= OnViewPagerTouch;
        }

        private void RegisterButtonOnClick(object sender, EventArgs e)
        {
            ViewModel?.SignUpAsyncCommand?.ExecuteAsync();
        }

        #endregion Event handlers

        #region Private helpers
        private void ShowNextSignUpScreen()
        {
            // Elapsed fires on a pool thread, but the pager has to be changed on the UI thread;
            // the null check covers Cleanup running between the tick and this callback.
            RunOnUiThread(() =>
            {
                if (_fragmentViewPager == null)
                    return;

                int nextPosition = _fragmentViewPager.CurrentItem;

                // Example with four pages: current item 3 goes to 0, and current item 1 goes to 2;
                // passing true animates the move.
                if (nextPosition == (FragmentsCount - 1))
                {
                    nextPosition = 0;
                }
                else
                {
                    nextPosition++;
                }

                _fragmentViewPager?.SetCurrentItem(nextPosition, true);
            });
        }

        private void StopViewPagerTimer()
        {
            if (_timer != null)
                _timer.Enabled = false;
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Errors from scheduling the page change are reported through IEventTrackingManager
            // instead of escaping on the timer thread.
            try
            {
                ShowNextSignUpScreen();
            }
            catch (Exception ex)
            {
                Container.Resolve<IEventTrackingManager>().ErrorAsync(ex);
            }
        }

        private void SetupViewPager()
        {
            if (_fragmentViewPager == null)
                return;

            // Pages are built on demand by GetFragmentAtIndex, and the adapter receives it
            // together with the page count.
            _fragmentViewPager.Adapter = new FragmentStateAdapterEx(GetFragmentAtIndex, FragmentsCount, this);
            _circlePageIndicator.SetupWithViewPager2(FragmentsCount, _fragmentViewPager);

            _canEnableViewPagerTimer = true;
            StartViewPagerTimer();
        }

        private void StartViewPagerTimer()
        {
            // Makes sure the timer exists even while the flag still keeps it disabled.
            SetupViewPagerTimer();

            if (!_canEnableViewPagerTimer)
                return;

            _timer.Enabled = true;
        }

        private void SetupViewPagerTimer()
        {
            if (_timer != null)
                return;

            // Interval is in milliseconds, so an enabled timer advances the pager every 4 seconds;
            // a new timer starts disabled until StartViewPagerTimer enables it.
            _timer = new Timer
            {
                Interval = 4000
            };
            _timer.Elapsed += OnTimerElapsed;
        }

        private void CleanupViewPagerTimer()
        {
            if (_timer != null)
            {
                _timer.Enabled = false;
                _timer.Elapsed -= OnTimerElapsed;
            }

            // Setting the field to null makes a later SetupViewPagerTimer build a fresh timer.
            _timer = null;
        }

        private AndroidX.Fragment.App.Fragment GetFragmentAtIndex(int position)
        {
            // position must lie in 0..FragmentsCount - 1; a page that was already built is reused
            // rather than created again.
            if (_fragments[position] == null)
                _fragments[position] = IntroductivePageFragment.NewInstance(position);

            return _fragments[position];
        }

        private void ChangeLanguageTextViewOnClick(object sender, EventArgs e)
        {
            ViewModel?.ChangeLanguageAsyncCommand?.ExecuteAsync();
        }

        private void UpdateAppLanguage()
        {
            if (_changeLanguageTextView == null)
                return;

            Language currentLanguage = ViewModel?.Language;
            // Without a view model or language the label keeps its previous text.
            if (currentLanguage == null)
                return;

            string appLanguageText = currentLanguage.NativeName;
            string languageAbbreviation = currentLanguage.Name;
            string buttonText = languageAbbreviation;

            // The label text is built as follows. A blank NativeName, or one that
            // StringsHelpers.EqualsCI matches to "English", shows Name alone. Otherwise the label
            // reads "NativeName (Name)": for example, NativeName "Deutsch" with Name "de" gives
            // "Deutsch (de)".
            if (!string.IsNullOrWhiteSpace(appLanguageText) && !StringsHelpers.EqualsCI(appLanguageText, "English"))
            {
                string hinglish = "Hindi(Hinglish)";
                // A NativeName containing "urdu" in any case is shown alone, and one containing
                // "hinglish" is replaced by the fixed text "Hindi(Hinglish)".
                if (appLanguageText.ToLower().Contains("urdu"))
                {
                    buttonText = appLanguageText;
                }
                else if (appLanguageText.ToLower().Contains("hinglish"))
                {
                    buttonText = hinglish;
                }
                else
                {
                    buttonText = appLanguageText + " (" + buttonText + ")";
                }
            }

            UIHelpers.SetText(_changeLanguageTextView, buttonText);
        }

        #endregion Private helpers
    }

}
