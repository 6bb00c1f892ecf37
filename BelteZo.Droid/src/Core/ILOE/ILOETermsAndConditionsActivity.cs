/*
 * Shows the ILOE terms and conditions in a web view whose URL comes from a fixed key in the
 * configuration settings, loaded as soon as the controls are set up. The continue button is
 * relabelled as an accept action, and the web view is released in Cleanup before the base cleanup
 * runs.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using BelteZo.Core;
using BelteZo.Core.Modules.ILOE;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.ILOE
{
    [Activity(
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class ILOETermsAndConditionsActivity : ActivityBase<ILOETermsAndConditionsViewModel>
    {
        #region Fields

        private C3WebView _webView;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.ILOE_TermsAndConditions_Activity;

        #endregion

        #region Override Methods

        protected override void FindControls()
        {
            base.FindControls();

            _webView = FindViewById<C3WebView>(Resource.Id.termsConditionsWebView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The continue button may be absent from this layout, so its label is set only when it
            // exists.
            if (ContinueButton is not null)
                UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("CTA_Accept"));

            // The URL is read from settings under a fixed key, so a different link needs only a
            // configuration change.
            _webView?.LoadUrl(DraraRixConfigurationManager.Settings["URL:TermsAndConditions:ILOE"]);
        }

        protected override void Cleanup()
        {
            CleanupWebView();

            base.Cleanup();
        }


        /// <summary>
        /// Nulling the field after cleanup stops any later call from reaching a released web view.
        /// </summary>
        private void CleanupWebView()
        {
            _webView?.Cleanup();
            _webView = null;
        }

        #endregion
    }
}
