/*
 * An abstract activity base that gives every screen the same lifecycle. OnCreate opens a
 * per-activity DI scope, records the activity as the application's current one, inflates the
 * layout, toolbar and controls, and styles the window. OnResume, OnPause and OnStop attach and
 * detach view events, and OnDestroy or Dispose run Cleanup, which disposes the scope. Touch
 * dispatch logs the user out after 5 idle minutes, using a last-interaction timestamp held on the
 * application. Activity starts are delayed 100 ms and get shared-element transitions for the
 * toolbar and main menu. Permission results go out to registered listeners, and in-app
 * notification button payloads are routed as deep links.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Util;
using Com.Evvador.Android.Sdk;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.Users;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.Start;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Monitoring;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Configurations;
using Xamarin.Essentials;
using Bootstrap = BelteZo.Base.Bootstrap;
using DevicePlatform = Xamarin.Essentials.DevicePlatform;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;
using BelteZo.Core.Services;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Base
{
    public abstract class ActivityBase : AppCompatActivity, IPermissionAwareActivity, IInAppNotificationButtonListener, IMainMenuItemSelectedListener
    {
        #region Fields

        /// <summary>
        /// Receives permission results in OnRequestPermissionsResult. The list is created on first
        /// registration and dropped in Cleanup, so it may be null.
        /// </summary>
        private List<IPermissionAwareActivityListener> _listeners;
        protected const string IsMovingToModalParameterName = "IsMovingToModal";

        #endregion

        #region Properties

        /// <summary>
        /// Passed to SetContentView in OnCreate. A value of zero or less skips the layout, the
        /// toolbar and all control lookup and setup.
        /// </summary>
        protected abstract int LayoutId { get; }
        /// <summary>
        /// Applied through SetStatusBarColor on every OnResume.
        /// </summary>
        protected virtual int StatusBarColorResourceId { get; } = Resource.Color.color_7f06009e;
        /// <summary>
        /// Applied through SetNavigationBarColor on every OnResume, but only when
        /// SdkVersionHelpers.RunningAboveApi21 is true.
        /// </summary>
        protected virtual int NavigationColorResourceId { get; } = Resource.Color.color_7f06009e;
        protected virtual int BackgroundColorResourceId { get; } = Resource.Color.color_7f06009e;
        protected ButtonWithSpinner ContinueButton { get; set; }

        // NOTE: you can override this property
        protected virtual string MainMenuItem => "/home";

        /// <summary>
        /// Found by InflateToolbar and shared as the "toolbar" transition element in
        /// MakeSceneTransitionAnimation. Cleanup sets it to null.
        /// </summary>
        internal C3Toolbar Toolbar { get; set; }
        /// <summary>
        /// Found in FindControls and loaded in SetupControls. It is shared as the "mainmenu"
        /// transition element.
        /// </summary>
        internal MainMenu MainMenu { get; private set; }
        public bool IsMovingToModal { get; set; }
        /// <summary>
        /// Opened by InitializeContainer and disposed in Cleanup. Fragments reach it through
        /// FragmentBase.Container.
        /// </summary>
        public IContainerScope Container { get; private set; }

        #endregion

        #region Constructors

        public ActivityBase()
        {
        }

        public ActivityBase(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Overrides

        public override void StartActivity(Intent intent)
        {
            // Sends the one-argument overload through the delayed path, so every start gets the
            // same delay and transition options.
            StartActivity(intent, null);
        }

        public override void StartActivity(Intent intent, Bundle options)
        {
            // The start is posted 100 ms later on the main looper. Transition options are built
            // when the post runs, so they use Toolbar and MainMenu as they are at that moment, not
            // at call time.
            new Handler(Looper.MainLooper).PostDelayed(() =>
            {
                // Passed by ref because a null options bundle is replaced with a new one.
                MakeSceneTransitionAnimation(ref options);
                base.StartActivity(intent, options);
            }, 100);
        }

        public override void OnBackPressed()
        {
            KeyboardHelper.HideSoftKeyboard();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Xamarin.Essentials gets the result first so its own permission requests complete.
            // The base handler runs only when RunningAboveApi23 is true, and then each listener
            // gets the request code and grant results.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            if (SdkVersionHelpers.RunningAboveApi23())
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            if (_listeners == null)
                return;

            foreach (IPermissionAwareActivityListener listener in _listeners)
                listener.PermissionChanged(requestCode, grantResults);
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // The idle check runs only when the navigation key is set and is not Start,
            // IntroductivePage or Login. Screens before sign-in are never timed out.
            var currentNavigationKey = NavigationServiceParameters.CurrentNavigationKey;
            var shouldCheckUserSessionIdleTime = !string.IsNullOrWhiteSpace(currentNavigationKey) &&
                currentNavigationKey != "Start" &&
                currentNavigationKey != "IntroductivePage" &&
                currentNavigationKey != "Login";

            if (shouldCheckUserSessionIdleTime)
            {
                // Only finger-down events count as interaction; moves and lifts neither refresh
                // nor check the timestamp.
                if (ev.Action == MotionEventActions.Down)
                {
                    // Example: with the last touch at 10:00:00 UTC, a touch at 10:05:00 gives 5.0
                    // minutes, which is at least 5, so the user is logged out. A touch at 10:04:59
                    // only refreshes the timestamp.
                    if (IsUserSessionIdle())
                    {
                        KeyboardHelper.HideSoftKeyboard();
                        // Resetting to MinValue makes IsUserSessionIdle return false, so the next
                        // touch records a fresh time and does not start a second logout.
                        BelteZo.Droid.Application.LastUserInteraction = DateTime.MinValue;

                        var loginService = BelteZo.Base.Bootstrap.Container.Current.Resolve<ILoginService>();
                        loginService.LogoutAsync(LogoutReasons.SessionExpired);

                        // Returning true consumes the touch, so the screen under it does not
                        // react.
                        return true;
                    }

                    BelteZo.Droid.Application.LastUserInteraction = DateTime.UtcNow;
                }
            }

            return base.DispatchTouchEvent(ev);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Null listeners are ignored, and a listener already in the list is not added again, so
        /// each one is notified at most once per result.
        /// </summary>
        public void RegisterPermissionListener(IPermissionAwareActivityListener listener)
        {
            if (listener == null)
                return;

            if (_listeners == null)
                _listeners = new List<IPermissionAwareActivityListener> { listener };
            else if (!_listeners.Contains(listener))
                _listeners.Add(listener);
        }

        public void UnregisterPermissionListener(IPermissionAwareActivityListener listener)
        {
            // Does nothing when no list exists yet or when the listener is not in it.
            _listeners?.Remove(listener);
        }

        public void DoOnMainMenuItemSelected(MainMenuItem mainMenuItem)
        {
            // The click returns at once; the navigation task is handed to FireAndForgetSafeAsync
            // instead of being awaited.
            BelteZo.Base.Bootstrap.Container.Current.Resolve<IBottomNavigationService>().HandleMainMenuItemClickAsync(mainMenuItem).FireAndForgetSafeAsync();
        }

        #endregion

        #region Protected methods

        protected void InitializeContainer()
        {
            // Opens a scope only once. Later calls keep the same scope until Cleanup disposes it
            // and clears the reference.
            if (Container == null)
                Container = BelteZo.Base.Bootstrap.Container.Current.BeginScope();
        }

        protected virtual void FindControls()
        {
            // Either view may be null when the layout lacks its id; later code checks both before
            // use.
            ContinueButton = FindViewById<ButtonWithSpinner>(Resource.Id.ContinueButton);
            MainMenu = FindViewById<MainMenu>(Resource.Id.MainMenu);
        }

        protected virtual void FindToolbarControls()
        {
        }

        protected virtual void SetupControls()
        {
            if (ContinueButton != null)
                ContinueButton.SetText(LocalizationHelpers.GetString("Next"));

            // InflateToolbar has already called SetupToolbarControls when a toolbar layout exists,
            // so overrides of it run twice during OnCreate.
            SetupToolbarControls();
            // Passes the role's bottom-navigation items, MainMenuItem (default "/home") and this
            // activity. Menu selections come back through DoOnMainMenuItemSelected.
            MainMenu?.Load(Globals.UserRoles.BottomNavigationItems, MainMenuItem, this);
        }

        protected virtual void SetupToolbarControls()
        {
        }

        protected virtual void SubscribeToViewEvents()
        {
            // Detaching first means repeated resumes never attach the continue handler twice.
            UnsubscribeFromViewEvents();

            Toolbar?.SubscribeToViewEvents();
            if (ContinueButton != null)
                ContinueButton.Click += OnContinueButtonClick;
        }

        protected virtual void UnsubscribeFromViewEvents()
        {
            // Called from OnPause, OnStop and Cleanup. Removing a handler that is not attached has
            // no effect, so repeated calls do no harm.
            Toolbar?.UnsubscribeFromViewEvents();
            if (ContinueButton != null)
                ContinueButton.Click -= OnContinueButtonClick;
        }

        #endregion

        #region Activity lifecycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The scope is opened before base.OnCreate, so it exists by the time the layout,
            // toolbar and controls are set up.
            Globals.DevicePlatform = DevicePlatform.Android;

            // Opening the intro page resets the timestamp to MinValue, which IsUserSessionIdle
            // treats as not idle.
            if (GetType() == typeof(IntroductivePageActivity))
                BelteZo.Droid.Application.LastUserInteraction = DateTime.MinValue;

            InitializeContainer();
            base.OnCreate(savedInstanceState);

            // One tracker API instance is created from the application context and reused. Each
            // new activity registers itself as the in-app button listener, so the most recently
            // created activity receives OnInAppButtonClick.
            if (AndroidEvvaDorEventTracker.EvvaDorApiInstance == null)
                AndroidEvvaDorEventTracker.EvvaDorApiInstance = EvvaDorAPI.GetDefaultInstance(ApplicationContext);

            AndroidEvvaDorEventTracker.EvvaDorApiInstance.SetInAppNotificationButtonListener(this);

            BelteZo.Droid.Application.CurrentActivity = this;
            SetActivityTaskDescription();
            Platform.Init(this, savedInstanceState);

            if (LayoutId > 0)
            {
                SetContentView(LayoutId);
                // The toolbar is inflated before FindControls and SetupControls, so its child
                // views already exist when toolbar setup runs.
                InflateToolbar();
                FindControls();
                SetupControls();
            }

            if (Window != null)
            {
                // Window transitions are cleared and the soft input mode is set to AdjustNothing,
                // so the keyboard neither resizes nor pans the layout.
                Window.DecorView.SetBackgroundColor(ResourceHelpers.GetColor(this, Resource.Color.color_7f0602b9));
                Window.EnterTransition = null;
                Window.ExitTransition = null;
                Window.SharedElementsUseOverlay = false;
                Window.SetSoftInputMode(SoftInput.AdjustNothing);
            }
        }

        protected override void OnResume()
        {
            // Repeats the OnCreate assignments, so an activity that is shown again becomes the
            // current activity again.
            Globals.DevicePlatform = DevicePlatform.Android;
            BelteZo.Droid.Application.CurrentActivity = this;

            if (GetType() == typeof(IntroductivePageActivity))
                BelteZo.Droid.Application.LastUserInteraction = DateTime.MinValue;

            base.OnResume();
            // Handlers are attached and the bar colours reapplied on every resume, after
            // base.OnResume.
            SubscribeToViewEvents();
            SetStatusBarColor(StatusBarColorResourceId);
            SetNavigationBarColor(NavigationColorResourceId);
        }

        protected override void OnPause()
        {
            UnsubscribeFromViewEvents();
            base.OnPause();
        }

        protected override void OnStop()
        {
            UnsubscribeFromViewEvents();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            // Cleanup can also run from Dispose(true), so it may run twice. Each of its steps
            // copes with references that are already null.
            Cleanup();
            System.GC.Collect();
            base.OnDestroy();
        }

        protected virtual int GetToolbarLayoutId()
        {
            // Overrides that return zero or less leave the toolbar hidden and skip toolbar control
            // lookup and setup.
            return Resource.Layout.Toolbar_Simple;
        }

        /// <summary>
        /// Releases views and listeners and disposes the DI scope. Container is set to null, so a
        /// later InitializeContainer opens a fresh scope.
        /// </summary>
        protected virtual void Cleanup()
        {
            KeyboardHelper.HideSoftKeyboard();

            IsMovingToModal = false;
            UnsubscribeFromViewEvents();
            Toolbar?.Cleanup();
            Toolbar = null;
            MainMenu = null;
            ContinueButton = null;
            _listeners = null;
            Container?.Dispose();
            Container = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Cleanup();
            base.Dispose(disposing);
        }

        #endregion

        #region Click handlers

        /// <summary>
        /// Passed to Toolbar.Inflate as the back-navigation callback.
        /// </summary>
        protected virtual void OnGoBack()
        {
            KeyboardHelper.HideSoftKeyboard();
        }

        /// <summary>
        /// Reached from ContinueButton clicks through OnContinueButtonClick.
        /// </summary>
        protected virtual void OnContinue()
        {
            KeyboardHelper.HideSoftKeyboard();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The toolbar is hidden first and shown only when GetToolbarLayoutId returns a positive
        /// id. Then its layout is inflated with OnGoBack as the back callback, and toolbar controls
        /// are found and set up.
        /// </summary>
        protected void InflateToolbar()
        {
            Toolbar = FindViewById<C3Toolbar>(Resource.Id.Toolbar);

            // Runs before the null check and is skipped when the layout has no toolbar view.
            Toolbar.SetVisible(false, false); // NOTE: hide at start
            if (Toolbar != null)
            {
                int toolbarLayoutId = GetToolbarLayoutId();
                if (toolbarLayoutId > 0)
                {
                    Toolbar.SetVisible(true, false);
                    Toolbar.Inflate(GetToolbarLayoutId(), OnGoBack);
                    FindToolbarControls();
                    SetupToolbarControls();
                }
            }
        }

        void OnBackButtonClick(object sender, EventArgs e)
        {
            OnGoBack();
        }

        void OnContinueButtonClick(object sender, EventArgs e)
        {
            OnContinue();
        }

        void SetNavigationBarColor(int colorResourceId)
        {
            // The navigation bar is coloured only when RunningAboveApi21 is true; otherwise the
            // system colour stays.
            if (SdkVersionHelpers.RunningAboveApi21())
            {
                Color color = ResourceHelpers.GetColor(this, colorResourceId);
                Window?.SetNavigationBarColor(color);
            }
        }

        protected void SetStatusBarColor(int colorResourceId)
        {
            if (SdkVersionHelpers.RunningBelowApi21())
                return;

            Color color = ResourceHelpers.GetColor(this, colorResourceId);
            // DrawsSystemBarBackgrounds must be set and TranslucentStatus cleared for
            // SetStatusBarColor to take effect.
            Window?.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            Window?.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window?.SetStatusBarColor(color);
        }

        void MakeSceneTransitionAnimation(ref Bundle options)
        {
            ActivityOptionsCompat sceneTransitionAnimationOptions = null;
            // If both the toolbar and the menu exist, both become shared elements. If only one
            // exists, it is used alone. If neither exists, options are left untouched.
            if (Toolbar != null && MainMenu != null)
            {
                Pair [] pairs = {
                    new Pair(Toolbar, "toolbar"),
                    new Pair(MainMenu, "mainmenu")
                };

                sceneTransitionAnimationOptions = ActivityOptionsCompat.MakeSceneTransitionAnimation(this, pairs);
            }
            else if (Toolbar != null)
            {
                sceneTransitionAnimationOptions =
                    ActivityOptionsCompat.MakeSceneTransitionAnimation(this, Toolbar, "toolbar");
            }
            else if (MainMenu != null)
            {
                sceneTransitionAnimationOptions =
                    ActivityOptionsCompat.MakeSceneTransitionAnimation(this, MainMenu, "mainmenu");
            }

            if (sceneTransitionAnimationOptions != null)
            {
                if (options == null)
                    options = sceneTransitionAnimationOptions.ToBundle();
                else
                    options.PutAll(sceneTransitionAnimationOptions.ToBundle());
            }
        }

        static bool IsUserSessionIdle() {

            // MinValue means no tracked touch yet, which counts as not idle. The limit is 5
            // minutes, inclusive, in UTC.
            if(BelteZo.Droid.Application.LastUserInteraction == DateTime.MinValue)
                return false;

            var currentDateTime = DateTime.UtcNow;
            var diff = currentDateTime - BelteZo.Droid.Application.LastUserInteraction;
            return diff.TotalMinutes >= 5;
        }

        void SetActivityTaskDescription() {
            if (SdkVersionHelpers.RunningAboveApi28()) {
                #pragma warning disable CA1422
                var taskDescription = new ActivityManager.TaskDescription(
                    null, Resource.Mipmap.mipmap_7f0f0000, Color.White);

                SetTaskDescription(taskDescription);
                #pragma warning restore CA1422
            }
        }

        #endregion

        #region InAppNotificationButtonListener

        public void OnInAppButtonClick(IDictionary<string, string> payload)
        {
            // The key is matched case-insensitively, so "DeepLink" and "deeplink" both work. A
            // missing or blank key or value ends the method.
            var deeplinkKey = payload?.Keys == null
                ? null
                : EnumerableHelpers.First(payload.Keys, key => StringsHelpers.EqualsCI(key, "deeplink"));

            if (string.IsNullOrWhiteSpace(deeplinkKey))
                return;

            var deeplink = payload[deeplinkKey];
            if (string.IsNullOrWhiteSpace(deeplink))
                return;

            var userService = BelteZo.Base.Bootstrap.Container.Current.Resolve<IUsersService>();
            userService.GetUserProfileFromCacheAsync(CancellationToken.None).ContinueWith((t) =>
            {
                var userProfile = t.Result;
                // With a cached profile, any pending link is cleared and this one is handled now.
                // Otherwise it is stored in NavigationServiceParameters.DeepLink instead.
                if (userProfile != null) // NOTE: it means that the user is authenticated
                {
                    NavigationServiceParameters.DeepLink = string.Empty;
                    var deepLinkingService = BelteZo.Base.Bootstrap.Container.Current.Resolve<IDeepLinkingService>();
                    deepLinkingService.HandleDeepLinkAsync(deeplink);
                }
                else
                    NavigationServiceParameters.DeepLink = deeplink;
            });
        }

        #endregion
    }
}
