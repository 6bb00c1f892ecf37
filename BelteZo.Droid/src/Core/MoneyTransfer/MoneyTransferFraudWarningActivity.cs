/*
 * Shows a fraud-warning declaration page in a web view and enables the continue button only after
 * the page reports that it has finished loading. While view events are subscribed, the activity
 * registers itself as the web view's listener under its type name, and it removes itself under
 * that same key. On cleanup the web view is torn down before the base cleanup runs, and the field
 * is cleared so that later null-conditional calls do nothing.
 */
using System;
using Android.App;
using Android.Content.PM;
using BelteZo.Core;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferFraudWarningActivity : ActivityBase<MoneyTransferFraudWarningViewModel>, IWebViewListener
    {
        private C3WebView _webView;

        protected override int LayoutId => Resource.Layout.activity_money_transfer_fraud_warning;

        public MoneyTransferFraudWarningActivity()
        {
        }

        public MoneyTransferFraudWarningActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public void OnWebPageEvent(WebPageEvent @event)
        {
            // Null events are ignored and leave the button's enabled state unchanged.
            if (@event == null) return;

            // Any event type other than PageFinished disables the button. A later event of another
            // type therefore locks the button again until the next PageFinished arrives.
            ContinueButton.SetEnabled(@event.EventType == WebPageEventTypes.PageFinished);
        }

        protected override void FindControls()
        {
            base.FindControls();

            _webView = FindViewById<C3WebView>(Resource.Id.webView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            ContinueButton?.SetText(LocalizationHelpers.GetString("Next"));
            SetupWebView();
        }

        protected override void Cleanup()
        {
            CleanupWebView();

            base.Cleanup();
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
            _webView?.Cleanup();
            _webView = null;
        }

        private void SetupWebView()
        {
            // The URL is read from configuration settings by key when SetupControls runs, right
            // after the button text is set.
            _webView.LoadUrl(DraraRixConfigurationManager.Settings["URL:WesternUnionFraudWarningDeclaration"]);
        }
    }
}
