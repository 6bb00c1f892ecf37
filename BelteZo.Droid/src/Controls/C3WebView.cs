/*
 * A ConstraintLayout that inflates a layout holding a progress indicator and an Android WebView,
 * configures the WebView with restrictive settings, and shows an error page when loading fails.
 * Construction runs Init, which inflates the layout, reads the javaScriptEnabled attribute,
 * applies the settings and installs a C3WebViewClient with this control registered as a listener.
 * The client reports page events back through OnWebPageEvent, which drives the progress indicator
 * from the client's busy flag and swaps in the error page on a page error. Every LoadUrl first
 * wipes cookies, stored credentials, form data, history and cache.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Xamarin.Essentials;
using LibraryResources = BelteZo.Droid.Resource;
using BelteZo.Models;

namespace BelteZo.Droid.Controls
{
    public class C3WebView : ConstraintLayout, IWebViewListener
    {
        #region Members

        private Context _context;
        private ElriFen _progressBar;
        private C3WebViewClient _webViewClient;

        private WebView _internalWebView;
        /// <summary>
        /// Fetched anew on each access and null when no context is set, so ClearWebViewDatabase
        /// checks it before use.
        /// </summary>
        private WebViewDatabase WebViewDatabaseInstance => _context != null ? WebViewDatabase.GetInstance(_context) : null;

        #endregion

        #region Constructor(s)

        protected C3WebView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public C3WebView(Context context) : this(context, null) { }

        public C3WebView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public C3WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs, defStyleAttr);
        }

        #endregion

        #region IWebViewListener

        /// <summary>
        /// A null IsBusy, as when the client is missing, hides the indicator because ElriFen.Show
        /// treats null as false.
        /// </summary>
        public void OnWebPageEvent(WebPageEvent @event) {
            _progressBar?.Show(_webViewClient?.IsBusy);

            switch (@event?.EventType)
            {
                case WebPageEventTypes.PageError:
                    ShowError();
                    break;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Ignores blank URLs and calls made after Cleanup has cleared the WebView. Clearing runs
        /// before each load, so no cookies or history carry over from a previous page.
        /// </summary>
        public void LoadUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url) || _internalWebView == null)
                return;

            ClearData();

            _internalWebView.LoadUrl(url);
        }

        /// <summary>
        /// Does nothing when the client was never created, which happens when the inflated layout
        /// has no WebView.
        /// </summary>
        public void AddListener(string listenerName, IWebViewListener listener)
        {
            _webViewClient?.AddListener(listenerName, listener);
        }

        public void RemoveListener(string listenerName)
        {
            _webViewClient?.RemoveListener(listenerName);
        }

        /// <summary>
        /// Stops any load and drops the WebView and indicator references, after which LoadUrl,
        /// SetIsBusy and the state methods do nothing.
        /// </summary>
        public void Cleanup()
        {
            _webViewClient?.Cleanup();
            _internalWebView?.StopLoading();
            _internalWebView = null;
            _progressBar = null;
        }

        #endregion

        #region Helpers

        protected virtual string GetError()
        {
            // Picks the generic message when the device reports internet access and the no-network
            // message otherwise.
            var hasNetwork = Connectivity.NetworkAccess == NetworkAccess.Internet;
            return LocalizationHelpers.GetError(hasNetwork ? "Generic" : "NoNetwork", true);
        }

        /// <summary>
        /// Builds a small centred HTML page around GetError's text and loads it in place of the
        /// failed page; any exception, including one from a missing WebView, is swallowed.
        /// </summary>
        protected virtual void ShowError()
        {
            try
            {
                var hasNetwork = Connectivity.NetworkAccess == NetworkAccess.Internet;
                var error = LocalizationHelpers.GetError(hasNetwork ? "Generic" : "NoNetwork", true);

                var unavailable = $"<!DOCTYPE html>\n" +
                    $"<html>\n" +
                    $"<head>\n" +
                    $"<style>\n" +
                    $".center {{\n" +
                    $"  padding: 400px 100px;\n" +
                    $" text-align: center;\n" +
                    $" font-size: 42px;\n" +
                    $"}}\n" +
                    $"</style>\n" +
                    $"</head>\n" +
                    $"<body>\n\n" +
                    $"<div class=\"center\">\n" +
                    $"  <p>{GetError()}</p>\n" +
                    $"</div>\n\n" +
                    $"</body>\n" +
                    $"</html>";

                _internalWebView.LoadData(unavailable, "", "");
            }
            catch { }
        }

        /// <summary>
        /// Lets callers show or hide the indicator directly, independent of the client's busy flag.
        /// </summary>
        public void SetIsBusy(bool isBusy)
        {
            _progressBar?.Show(isBusy);
        }

        /// <summary>
        /// Writes the WebView's back/forward state into the bundle; RestoreState expects a bundle
        /// filled here.
        /// </summary>
        internal void SaveState(Bundle outState)
        {
            _internalWebView?.SaveState(outState);
        }

        internal void RestoreState(Bundle savedInstanceState)
        {
            _internalWebView?.RestoreState(savedInstanceState);
        }

        /// <summary>
        /// The indicator starts visible and the WebView hidden until InitWebView has finished
        /// configuring it.
        /// </summary>
        private void Init(Context context, IAttributeSet attrs, int defStyleAttr)
        {
            _context = context;

            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

            // Attaches the inflated views directly to this layout, so the FindViewById calls below
            // search them.
            layoutInflater?.Inflate(LibraryResources.Layout.cardc3webview, this, true);

            _progressBar = FindViewById<ElriFen>(LibraryResources.Id.progressBar);
            _progressBar?.Show(true);

            _internalWebView = FindViewById<WebView>(LibraryResources.Id.internalWebView);
            UIHelpers.SetVisible(_internalWebView, false, false);

            InitWebView(context, attrs, defStyleAttr);
        }

        private void InitWebView(Context context, IAttributeSet attrs, int defStyleAttr)
        {
            if (_internalWebView == null)
                return;

            bool javaScriptEnabled = false;

            TypedArray typedArray = null;

            try
            {
                // Reads the flag from XML attributes or the given default style; JavaScript stays
                // off when neither sets it. The TypedArray is disposed in finally even if reading
                // throws.
                typedArray = context.ObtainStyledAttributes(attrs, LibraryResources.Styleable.WebView, defStyleAttr, 0);

                javaScriptEnabled = typedArray?.GetBoolean(LibraryResources.Styleable.WebView_javaScriptEnabled, false) ?? false;
            }
            finally
            {
                typedArray?.Dispose();
            }

            SetupWebView(javaScriptEnabled);
            // The client is installed after the settings, and the WebView becomes visible only at
            // the end, so nothing shows before configuration is complete.
            SetupWebViewClient();

            _internalWebView?.SetFitsSystemWindows(true);

            UIHelpers.SetVisible(_internalWebView, true, false);
        }

        private void SetupWebView(bool javaScriptEnabled)
        {
            if (_internalWebView == null)
                return;

            _internalWebView.VerticalScrollBarEnabled = false;
            _internalWebView.HorizontalScrollBarEnabled = false;

            if (SdkVersionHelpers.RunningAboveApi26() && _internalWebView != null)
            {
                try
                {
                    // Excludes the WebView and its content from autofill on newer API levels; a
                    // failure here is ignored.
                    _internalWebView.ImportantForAutofill = ImportantForAutofill.NoExcludeDescendants;
                }
                catch { }
            }

            UpdateWebViewSettings(javaScriptEnabled);
        }

        /// <summary>
        /// Each clearing step swallows its own errors, so a failure in one does not stop LoadUrl
        /// from loading.
        /// </summary>
        private void ClearData()
        {
            ClearWebViewDatabase();
            RemoveAllCookies();

            try { 
                if (_internalWebView != null)
                {
                    _internalWebView.ClearFormData();
                    _internalWebView.ClearMatches();
                    _internalWebView.ClearHistory();
                    // Passing true also deletes cached files on disk, not only the in-memory
                    // cache.
                    _internalWebView.ClearCache(true);
                }
            }
            catch { }
        }

        private void SetupWebViewClient()
        {
            if (_internalWebView == null)
                return;

            _webViewClient = new C3WebViewClient();

            // Registers this control so page events reach OnWebPageEvent; the key is the runtime
            // type name, so a subclass registers under its own name.
            _webViewClient.AddListener(GetType().Name, this);

            _internalWebView.SetWebViewClient(_webViewClient);
        }

        private void UpdateWebViewSettings(bool javaScriptEnabled)
        {
            // Blocks file, content, DOM storage, database and geolocation access, turns off zoom
            // and form and password saving, and uses no cache, while wide viewport and overview
            // mode fit wide pages to the screen.
            if (_internalWebView?.Settings == null)
                return;

            try
            {
                _internalWebView.Settings.JavaScriptEnabled = javaScriptEnabled;
                _internalWebView.Settings.AllowFileAccess = false;
                _internalWebView.Settings.AllowFileAccessFromFileURLs = false;
                _internalWebView.Settings.AllowUniversalAccessFromFileURLs = false;
                _internalWebView.Settings.CacheMode = CacheModes.NoCache;
                _internalWebView.Settings.JavaScriptCanOpenWindowsAutomatically = false;
                _internalWebView.Settings.LoadWithOverviewMode = true;
                _internalWebView.Settings.SaveFormData = false;
                _internalWebView.Settings.SavePassword = false;
                _internalWebView.Settings.UseWideViewPort = true;
                _internalWebView.Settings.AllowContentAccess = false;
                _internalWebView.Settings.BuiltInZoomControls = false;
                _internalWebView.Settings.DatabaseEnabled = false;
                _internalWebView.Settings.DisplayZoomControls = false;
                _internalWebView.Settings.DomStorageEnabled = false;
                _internalWebView.Settings.SetGeolocationEnabled(false);
                _internalWebView.Settings.SetSupportZoom(false);
            }
            catch { }
        }

        private void ClearWebViewDatabase()
        {
            try
            {
                if (WebViewDatabaseInstance != null)
                {
                    // Some clearing calls run only on the older API levels checked here, while
                    // HTTP auth credentials are cleared on every level.
                    if (SdkVersionHelpers.RunningBelowApi26())
                        WebViewDatabaseInstance.ClearFormData();

                    WebViewDatabaseInstance.ClearHttpAuthUsernamePassword();

                    if (SdkVersionHelpers.RunningBelowApi18())
                        WebViewDatabaseInstance.ClearUsernamePassword();
                }
            }
            catch { }
        }

        private void RemoveAllCookies()
        {
            try
            {
                // Newer API levels remove cookies asynchronously with no callback and then flush
                // to storage; older ones use the legacy calls and CookieSyncManager to persist the
                // removal.
                if (SdkVersionHelpers.RunningAboveApi19())
                {
                    CookieManager.Instance?.RemoveAllCookies(null);
                    CookieManager.Instance?.Flush();
                }
                else
                {
                    CookieManager.Instance?.RemoveAllCookie();
                    CookieManager.Instance?.RemoveSessionCookie();

                    var cookieSyncManager = CookieSyncManager.CreateInstance(_context);

                    cookieSyncManager.StopSync();
                    cookieSyncManager.Sync();
                }
            }
            catch { }
        }

        #endregion
    }
}
