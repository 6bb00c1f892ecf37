/*
 * Shows the earned wage access terms and conditions in a web view inside a portrait activity. The
 * page is not loaded when the view opens: it waits until the view model raises a PageUrl change,
 * then treats PageUrl as a key into the configuration settings and loads the URL stored there.
 * Back presses go through the base OnGoBack flow, and the web view is released in Cleanup before
 * the base cleanup runs.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using BelteZo.Core;
using BelteZo.Core.Modules.EWA;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.EWA
{
    [Activity(
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class EWATermsAndConditionsActivity : ActivityBase<EWATermsAndConditionViewModel>
    {
        #region Fields

        private C3WebView _webView;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.EWA_TermsAndConditions_Activity;

        #endregion

        #region Constructors

        public EWATermsAndConditionsActivity()
        {
        }

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java object; it must stay for the
        /// activity to be re-created from its handle.
        /// </summary>
        public EWATermsAndConditionsActivity(nint handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Replaces the default Back behaviour with the base class's go-back handling.
        /// </summary>
        public override void OnBackPressed()
        {
            OnGoBack();
        }

        protected override void FindControls()
        {
            base.FindControls();

            _webView = FindViewById<C3WebView>(Resource.Id.termsConditionsWebView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            Toolbar.SetTitle(LocalizationHelpers.GetString("TermsAndConditions_Title"));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // Only a PageUrl change reloads the page; other property changes leave the web
                // view as it is.
                case nameof(ViewModel.PageUrl):
                    {
                        SetupWebView();
                    }
                    break;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// PageUrl holds a settings key, not an address: a key set on the view model is looked up
        /// in the configuration settings and that entry's URL is loaded. A blank key loads nothing.
        /// </summary>
        private void SetupWebView()
        {
            if (!string.IsNullOrWhiteSpace(ViewModel?.PageUrl))
            {
                _webView?.LoadUrl(DraraRixConfigurationManager.Settings[ViewModel?.PageUrl]);
            }
        }

        /// <summary>
        /// The web view is cleaned up first, while the activity's own resources still exist.
        /// </summary>
        protected override void Cleanup()
        {
            CleanupWebView();

            base.Cleanup();
        }

        private void CleanupWebView()
        {
            _webView?.Cleanup();
            // Nulling the field makes any later PageUrl change a no-op through the
            // null-conditional call.
            _webView = null;
        }

        #endregion
    }
}
