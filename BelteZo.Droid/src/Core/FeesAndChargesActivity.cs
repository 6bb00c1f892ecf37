/*
 * Shows a fees-and-charges page in a web view, loaded from the configuration setting
 * "URL:FeesAndCharges", under a localized toolbar title with the continue button hidden. Pressing
 * back and the go-back action both hide the soft keyboard and then finish the activity with its
 * transition. Cleanup releases the web view before the base cleanup runs.
 */
using Android.App;
using Android.Content.PM;
using System;
using Android.OS;
using BelteZo.Base.Services;
using BelteZo.Core;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class FeesAndChargesActivity : ActivityBase
	{
        #region Controls

        private C3WebView _webView;

		#endregion

		#region Events

		#endregion

		#region Activity Methods

		protected override int LayoutId => Resource.Layout.Activity_CardServices_FeesAndCharges;

		#endregion

		#region Constructor / Destructor

		public FeesAndChargesActivity() { }

		public FeesAndChargesActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

		#endregion

		#region Methods

		public override void OnBackPressed()
		{
			OnGoBack();
		}

		protected override void OnGoBack()
		{
			KeyboardHelper.HideSoftKeyboard();
			FinishAfterTransition();
		}

		protected override void FindControls()
		{
			base.FindControls();

			_webView = FindViewById<C3WebView>(Resource.Id.WebView);
		}

		protected override void SetupControls()
		{
			base.SetupControls();


			Toolbar.SetTitle(LocalizationHelpers.GetString("FeesAndCharges_Title"));

			// FindViewById returns null when the layout has no WebView id, and the
			// null-conditional call then skips loading instead of throwing.
			_webView?.LoadUrl(DraraRixConfigurationManager.Settings["URL:FeesAndCharges"]);

			ContinueButton.SetVisible(false, false);
		}

		protected override void Cleanup()
		{
			// The web view is cleaned up and its reference dropped before base cleanup runs.
			CleanupWebView();

			base.Cleanup();
		}

		private void CleanupWebView()
		{
			_webView?.Cleanup();
			_webView = null;
		}

		#endregion
	}
}
