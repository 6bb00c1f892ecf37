/*
 * Wizard step that shows terms and conditions in a web view and enables the accept button only
 * after the page has finished loading, which it learns by listening to the web view's page events.
 * The address depends on the wizard flow: money transfer uses its own configured address, and
 * other flows use the sign-up link from the navigation parameters, or the configured sign-up
 * address when that link is blank. The listener is registered under the activity type's name and
 * removed by that same name.
 */
using Android.App;
using Android.Content.PM;
using System;
using BelteZo.Base.Services;
using BelteZo.Core;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.SignUp
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class TermsAndConditionsActivity : WizardStepActivityBase<TermsAndConditionsViewModel>, IWebViewListener
	{
        #region Controls

        private C3WebView _webView;

		#endregion

		#region Events

		#endregion

		#region Activity Methods

		protected override int LayoutId => Resource.Layout.Activity_CreateAccount_TermsAndConditions;

		#endregion

		#region Constructor / Destructor

		public TermsAndConditionsActivity() { }

		public TermsAndConditionsActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

		#endregion

		#region IWebViewListener

		public void OnWebPageEvent(WebPageEvent @event)
		{
			if (@event == null)
			{
				return;
			}

			// Any event type other than PageFinished disables the button, so the terms can be
			// accepted only while the last reported event was a finished load.
			ContinueButton.SetEnabled(@event.EventType == WebPageEventTypes.PageFinished);
		}

		#endregion

		#region Methods

		protected override void FindControls()
		{
			base.FindControls();

			_webView = FindViewById<C3WebView>(Resource.Id.WebView);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			ContinueButton?.SetText(LocalizationHelpers.GetString("CreateAccount_Accept_Terms_And_Conditions_Button_Text"));

			SetupWebView();
		}

		protected override void Cleanup()
		{
			CleanupWebView();

			base.Cleanup();
		}

		protected override int GetToolbarLayoutId()
		{
			var wizardFlowName = NavigationServiceParameters.WizardFlow;

			if (wizardFlowName == BelteZo.Models.WizardFlow.SignUp)
			{
				return Resource.Layout.Component_TollbarNoProgress;
			}

			return base.GetToolbarLayoutId();
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			_webView?.AddListener(GetType().Name, this);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			_webView?.RemoveListener(GetType().Name);
			base.UnsubscribeFromViewEvents();
		}

		private void CleanupWebView()
		{
			// The web view is cleaned up and its reference dropped before base cleanup, so nothing
			// later in teardown can reach it.
			_webView?.Cleanup();
			_webView = null;
		}

		private void SetupWebView()
		{
			var termsAndConditionsUrl = DraraRixConfigurationManager.Settings["URL:TermsAndConditions:Signup"];
			if (NavigationServiceParameters.WizardFlow == BelteZo.Models.WizardFlow.MoneyTransfer)
			{
				termsAndConditionsUrl = DraraRixConfigurationManager.Settings["URL:TermsAndConditions:MoneyTransfer"];
			}
			else
			{
				termsAndConditionsUrl = string.IsNullOrWhiteSpace(NavigationServiceParameters.SignUpTermsAndConditionLink) ? DraraRixConfigurationManager.Settings["URL:TermsAndConditions:Signup"] : NavigationServiceParameters.SignUpTermsAndConditionLink;
			}

			_webView?.AddListener(GetType().Name, this);
			_webView?.LoadUrl(termsAndConditionsUrl);
		}

		#endregion
	}
}
