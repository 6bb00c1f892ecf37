/*
 * Runs the sign-in flow inside a web view. SetupControls reads the stored username and loads the
 * login URL into the view found by FindControls. The activity registers itself as the view's
 * listener, and OnWebPageEvent sends each event on. A redirect back to the app either starts the
 * forgot-password command or pulls an authorization code from the URL for a token exchange. Page
 * errors and redirects that match neither case are only logged.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Com.UXCam;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Start;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using Uri = Android.Net.Uri;
using BelteZo.Api.Api.Token.Exceptions;

namespace BelteZo.Droid.Core.Start
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Exported = true)]
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[]
        {
            Intent.CategoryBrowsable,
            Intent.CategoryDefault
        },
        DataScheme = "drararix",
        DataHosts = new[] { "drararix://oauth-callback", "drararix://forgot-password" }
        )]
    public class LoginActivity : ActivityBase<LoginViewModel>, IWebViewListener
    {
        #region Overridden properties
        protected override int LayoutId => Resource.Layout.activity_login;
        #endregion
        #region Fields
        private C3WebView _webView;
        #endregion
        #region Constructors

        public LoginActivity()
        {

        }

        public LoginActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {

        }
        #endregion
        #region Implementation of IWebViewListener
        // A null event is ignored, and event types other than the two below fall through without
        // any action.
        public void OnWebPageEvent(WebPageEvent @event)
        {
            if (@event == null)
                return;

            switch(@event.EventType)
            {
                case WebPageEventTypes.RedirectToAppFlow:
                    DoOnLoginWebPageRedirect(@event);
                    break;

                case WebPageEventTypes.PageError:
                    var extras = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "url", @event.Url }
                    };
                    // A page error is logged together with the failing URL, but no error is shown
                    // to the user here.
                    MonitoringHelpers.LogError(new VeltalixConnectLoginException($"[EDC] {@event.Error}"), extras);
                    break;
            }
        }
        #endregion
        #region Lifecycle
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //see https://developer.android.com/reference/android/view/Window?hl=fr#SOFT_INPUT_ADJUST_RESIZE
            if (Window != null)
            {
                // Any exception while changing window settings is swallowed, so the activity still
                // opens with the default input mode and autofill behaviour.
                try
                {
                    Window.SetSoftInputMode(SoftInput.AdjustResize);
                    // The autofill exclusion is applied to the whole decor view, and only when
                    // this version check passes.
                    if (SdkVersionHelpers.RunningAboveApi26())
                        Window.DecorView.ImportantForAutofill = ImportantForAutofill.NoExcludeDescendants; //to disable auto fill suggestions that pops up when typing
                }
                catch
                {

                }
            }

            // Hides this screen from session recordings while credentials are entered; OnPause
            // turns this off again.
            UXCam.OccludeSensitiveScreen(true);
        }
        #endregion Lifecycle
        #region Overridden methods
        protected override void FindControls()
        {
            base.FindControls();
            _webView = FindViewById<C3WebView>(Resource.Id.webView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The key "Username" must match the key under which the username was stored; a missing
            // value ends up as a null phone number for the URL builder.
            var secureStorage = BelteZo.Base.Bootstrap.Container.Current.Resolve<ISecureStorage>();
            // The stored username pre-fills the login page URL. The continuation runs off the UI
            // thread, so the load is marshalled back; a failed read loads the page without a username.
            secureStorage.GetAsync("Username")
                .ContinueWith(t =>
                {
                    var phoneNumber = t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? t.Result : null;
                    RunOnUiThread(() =>
                    {
                        _webView?.LoadUrl(VeltalixConnectHelpers.GetLoginUrl(phoneNumber));
                    });
                });
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // The listener is registered under the class name as its key, and
            // UnsubscribeFromViewEvents removes it with the same key, so the two calls must use
            // matching keys.
            _webView?.AddListener(GetType().Name,this);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _webView?.RemoveListener(GetType().Name);
            base.UnsubscribeFromViewEvents();
        }

        protected override void Cleanup()
        {
            // The web view is cleaned up before the base cleanup runs, and the field is set to
            // null afterwards. Later calls that use the null-conditional operator then do nothing.
            CleanupWebView();
            base.Cleanup();
        }

        private void CleanupWebView()
        {
            _webView?.Cleanup();
            _webView = null;
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // A null busy state counts as not busy for the web view's own spinner, and only an
            // explicit true turns it on.
            _webView?.SetIsBusy(isBusy.HasValue && isBusy.Value);
        }

        private void DoOnLoginWebPageRedirect(WebPageEvent @event)
        {
            // The keyboard is hidden for every redirect, including the ones that end up only being
            // logged.
            KeyboardHelper.HideSoftKeyboard();

            // The forgot-password redirect is checked before the login redirect, and each match is
            // a case-insensitive substring test on the URL.
            if (@event.Url?.Contains(VeltalixConnectHelpers.BuildRedirectUri(VeltalixConnectHelpers.ForgotRedirectUri),StringComparison.OrdinalIgnoreCase) == true)
            {
                ViewModel?.ForgotPasswordAsyncCommand?.ExecuteAsync();
            }
            else if (@event.Url?.Contains(VeltalixConnectHelpers.BuildRedirectUri(VeltalixConnectHelpers.LoginRedirectUri), StringComparison.OrdinalIgnoreCase) == true)
            {
                // Uri.Parse reads the whole redirect URL, so the code parameter is taken from its
                // query string.
                var uri = Uri.Parse(@event.Url);
                // The query parameter name comes from the "Login:ResponseType" setting, so the
                // code is read under whatever name that setting holds.
                var code = uri?.GetQueryParameter(EdcConfigurationManager.Settings["Login:ResponseType"]);
                // Without a code there is nothing to exchange, so the failure is logged together
                // with the URL and a generic error is shown.
                if (string.IsNullOrWhiteSpace(code))
                {
                    var extras = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "url", @event.Url }
                    };
                    MonitoringHelpers.LogError(new VeltalixConnectLoginException("[EDC] invalid redirect url, could not extract the code"), extras);
                    // If no error handler is registered, the failure is still logged but nothing
                    // is shown to the user.
                    var errorManager = BelteZo.Base.Bootstrap.Container.Current.Resolve<IErrorHandler>();
                    if (errorManager != null)
                    {
                        // The returned task is not awaited, so the redirect handling finishes
                        // before the error is shown.
                        errorManager.HandleErrorAsync("Generic", System.Threading.CancellationToken.None);
                    }
                }
                else
                {
                    // Exchanges the code for a token without awaiting; errors go to the view
                    // model's error handler.
                    ViewModel?.GetTokenAsyncCommand?.ExecuteAsync(code).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
                }
            }
            else
            {
                // A redirect that matches neither known URI is only logged, and no command runs.
                var extras = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "url", @event.Url }
                };
                MonitoringHelpers.LogError(new VeltalixConnectLoginException("[EDC] invalid redirect url"), extras);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Screen occlusion is turned off whenever the activity pauses, which undoes the
            // setting made in OnCreate.
            UXCam.OccludeSensitiveScreen(false);
        }
        #endregion Overridden methods
    }
}
