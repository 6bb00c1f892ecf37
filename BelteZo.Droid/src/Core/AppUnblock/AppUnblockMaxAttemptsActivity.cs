/*
 * Shows the screen reached after too many failed attempts in a wizard flow, and picks the title,
 * help text and both button labels from the current flow name. SetupControls first assigns fixed
 * default texts, then four helpers overwrite them by switching on
 * NavigationServiceParameters.WizardFlow, so a flow not named in a switch keeps the defaults. The
 * close button is wired on subscribe and unwired on unsubscribe, and a click runs the view model's
 * close command. The continue button is inherited from ActivityBase, and this class only sets its
 * label.
 */
using Android.Widget;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.AppUnblock;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.AppUnblock
{
    [Activity(ScreenOrientation = ScreenOrientation.Landscape)]
    public class AppUnblockMaxAttemptsActivity : ActivityBase<AppUnblockMaxAttemptsViewModel>
    {
        private TextView _titleTextView;
        private AppCompatImageView _imageView;
        /// <summary>
        /// Its label changes with the flow, but a click always runs the close command whatever the
        /// label says.
        /// </summary>
        private ButtonWithSpinner _closeButton;
        private TextView _helpTextView;

        protected override int LayoutId => Resource.Layout.max_attempts_reached;

        public AppUnblockMaxAttemptsActivity()
        {
        }

        /// <summary>
        /// Passes the JNI handle and ownership mode straight to the base so the runtime can wrap an
        /// existing Java-side instance.
        /// </summary>
        public AppUnblockMaxAttemptsActivity(System.IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.title);
            _imageView = FindViewById<AppCompatImageView>(Resource.Id.image);
            _closeButton = FindViewById<ButtonWithSpinner>(Resource.Id.close_button);
            _helpTextView = FindViewById<TextView>(Resource.Id.help_textView);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // Must stay paired with the UnbindClick in UnsubscribeFromViewEvents; removing either
            // side leaves OnClose attached after unsubscribing or never attaches it.
            _closeButton.BindClick(OnClose);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _closeButton.UnbindClick(OnClose);
            base.UnsubscribeFromViewEvents();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The texts set here are defaults for any WizardFlow value that none of the switches
            // below matches; for the listed flows the helpers replace them.
            _imageView.SetImageResourceEx(this, Resource.Drawable.icon_lockbox_no_functional);
            _closeButton.SetText(LocalizationHelpers.GetString("Close"));
            _helpTextView.SetText(LocalizationHelpers.GetString("AppUnblock_ContactUs"));
            ContinueButton.SetText(LocalizationHelpers.GetString("ContactUs"));

            // These run after the defaults above. Each helper touches a different control, so
            // their order among themselves does not change the result.
            SetupCloseButton();
            SetupContinueButton();
            SetupHelpTextView();
            SetupTitleTextView();
        }

        private void SetupTitleTextView()
        {
            // FindViewById returns null when the layout lacks this id, in which case the title
            // keeps whatever the layout gave it.
            if (_titleTextView != null)
            {
                switch (NavigationServiceParameters.WizardFlow)
                {
                    case "AppUnblock":
                    case "ForgotPassword":
                    case "ChangePassword":
                    case "ChangeMobileNumber":
                        // The title comes from the view model for these flows, and
                        // ViewModel?.Title yields null when there is no view model. DeviceBinding
                        // uses a fixed localized string instead.
                        _titleTextView.SetText(ViewModel?.Title);
                        break;
                    case "DeviceBinding":
                        _titleTextView.SetText(LocalizationHelpers.GetString("MaximumAttemptsReached"));
                        break;
                }
            }
        }

        private void SetupHelpTextView()
        {
            if (_helpTextView != null)
            {
                switch (NavigationServiceParameters.WizardFlow)
                {
                    case "AppUnblock":
                    case "ForgotPassword":
                    case "ChangePassword":
                    case "ChangeMobileNumber":
                        // Help text and title swap roles between flows: these four flows show the
                        // max-attempts message here, while DeviceBinding shows it in the title and
                        // puts the contact text here.
                        _helpTextView.SetText(LocalizationHelpers.GetString("MaximumAttemptsReached"));
                        break;
                    case "DeviceBinding":
                        _helpTextView.SetText(LocalizationHelpers.GetString("AppUnblock_ContactUs"));
                        break;
                }
            }
        }

        private void SetupContinueButton()
        {
            if (ContinueButton != null)
            {
                switch (NavigationServiceParameters.WizardFlow)
                {
                    case "AppUnblock":
                    case "ForgotPassword":
                    case "DeviceBinding":
                        ContinueButton.SetText(LocalizationHelpers.GetString("ContactUs"));
                        break;
                    case "ChangePassword":
                    case "ChangeMobileNumber":
                        // Profile-editing flows relabel the continue button to return to the
                        // profile. Only the label changes; this class binds no click to it.
                        ContinueButton.SetText(LocalizationHelpers.GetString("ReturnProfile"));
                        break;
                }
            }
        }

        private void SetupCloseButton()
        {
            if (_closeButton != null)
            {
                switch (NavigationServiceParameters.WizardFlow)
                {
                    case "AppUnblock":
                    case "ForgotPassword":
                        _closeButton.SetText(LocalizationHelpers.GetString("GoBack"));
                        break;
                    case "ChangePassword":
                    case "ChangeMobileNumber":
                        // In these flows the close button is labelled for contact, yet its click
                        // still runs CloseAsyncCommand through OnClose.
                        _closeButton.SetText(LocalizationHelpers.GetString("ContactUs"));
                        break;
                    case "DeviceBinding":
                        _closeButton.SetText(LocalizationHelpers.GetString("Close"));
                        break;
                }
            }
        }

        private void OnClose(object sender, System.EventArgs e)
        {
            // When ViewModel or the command is null the ?. chain short-circuits and the click does
            // nothing. Otherwise the command starts without being awaited.
            ViewModel?.CloseAsyncCommand?.ExecuteAsync();
        }
    }
}
