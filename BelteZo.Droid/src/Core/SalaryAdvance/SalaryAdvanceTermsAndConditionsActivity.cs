/*
 * Shows salary-advance terms and conditions in a web view. When the view model reports a PageUrl
 * change, a non-blank PageUrl is used as a key into DraraRixConfigurationManager.Settings, and the
 * value found there is loaded into the C3WebView. The back button goes to OnGoBack, and Cleanup
 * releases the web view before the base cleanup runs.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Webkit;
using AndroidX.AppCompat.App;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.ViewModels;
using BelteZo.Core;
using BelteZo.Core.Modules;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Core.Services;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SalaryAdvanceTermsAndConditionsActivity : ActivityBase<SalaryAdvanceTermsAndConditionViewModel>
    {
        protected override int LayoutId => Resource.Layout.terms_and_conditions_view;

        #region Constructors
        public SalaryAdvanceTermsAndConditionsActivity()
        {
        }

        /// <summary>
        /// This constructor lets the Android runtime create the managed wrapper for an existing
        /// Java instance from its handle.
        /// </summary>
        public SalaryAdvanceTermsAndConditionsActivity(nint handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion
        #region Controls

        private C3WebView                           _webView;


        #endregion

        #region Overrides
        /// <summary>
        /// Back presses skip the default behaviour and go through OnGoBack instead.
        /// </summary>
        public override void OnBackPressed() => OnGoBack();


        protected override void FindControls()
        {
            base.FindControls();

            // Layout controls
            _webView               = FindViewById<C3WebView>(Resource.Id.ArabyWebView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            
            Toolbar.SetTitle(LocalizationHelpers.GetString("TermsAndConditions_Title"));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            
            if (propertyName == nameof(ViewModel.PageUrl))
            {
                SetupWebView();
            }
        }

        private void SetupWebView()
        {
            if (!string.IsNullOrWhiteSpace(ViewModel?.PageUrl))
            {
                // PageUrl is a settings key, not the address itself. A blank value leaves the
                // current page unchanged.
                _webView?.LoadUrl(DraraRixConfigurationManager.Settings[ViewModel?.PageUrl]);
            }
           
        }

        protected override void Cleanup()
        {
            CleanupWebView();
            
            base.Cleanup();
        }

        private void CleanupWebView()
        {
            // The web view's own Cleanup runs before the reference is dropped, and the base
            // cleanup follows only after this method returns.
            _webView?.Cleanup();
            _webView = null;
        }

        #endregion
    }
}
