/*
 * Shows a video in a web view. The URL comes from the launching intent's extras, under the key
 * VideoUrl. Rotation and screen-size changes are handled in place, so the activity isn't
 * recreated. When it is recreated, the web view's saved state is restored instead of reloading.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;

namespace BelteZo.Droid.Core
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class VideoActivity : ActivityBase
    {
        #region Fields

        private C3WebView _webView;

        /// <summary>
        /// Callers must put the video URL in the intent extras under this key.
        /// </summary>
        public const string VideoUrlIntentParameterName = "VideoUrl";

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.activity_video;

        #endregion

        #region Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Loads the URL only on a fresh start. On recreation, OnRestoreInstanceState restores
            // the web view instead, so the page isn't loaded twice.
            if (savedInstanceState == null)
            {
                var url = Intent?.Extras?.GetString(VideoUrlIntentParameterName);

                _webView?.LoadUrl(url);
            }
        }

        protected override void FindControls()
        {
            base.FindControls();

            _webView = FindViewById<C3WebView>(Resource.Id.video_web_view);
        }

        protected override void Cleanup()
        {
            CleanupWebView();

            base.Cleanup();
        }

        /// <summary>
        /// Finishes with the exit transition instead of the default back handling.
        /// </summary>
        public override void OnBackPressed() => FinishAfterTransition();

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            _webView?.SaveState(outState);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            _webView?.RestoreState(savedInstanceState);
        }

        /// <summary>
        /// Clears the reference after cleanup so no later call reaches the torn-down web view.
        /// </summary>
        private void CleanupWebView()
        {
            _webView?.Cleanup();
            _webView = null;
        }

        #endregion
    }
}
