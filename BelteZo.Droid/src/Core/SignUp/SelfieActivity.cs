/*
 * Signup selfie step that sets its hint text from the CreateAccount_Selfie_Hint string once the
 * base setup has run. In the SignUp wizard flow it uses the stepper toolbar with a close button.
 * FindControls looks up the help text view, and Cleanup releases it before the base cleanup runs.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.SignUp
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SelfieActivity : WizardStepActivityBase<SelfieViewModel>
    {
        private TextView _helpTextView;

        protected override int LayoutId => Resource.Layout.Page_SignUp_Selfie;

        public SelfieActivity()
        {
        }

        public SelfieActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();
            _helpTextView = FindViewById<TextView>(Resource.Id.helpTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(_helpTextView, LocalizationHelpers.GetString("CreateAccount_Selfie_Hint"));
        }

        protected override void Cleanup()
        {
            // Cleared before the base cleanup so the activity no longer holds the view.
            _helpTextView = null;
            base.Cleanup();
        }

        protected override int GetToolbarLayoutId()
        {
            var wizardFlow = NavigationServiceParameters.WizardFlow;

            // Flows other than SignUp, null included, fall back to the base toolbar layout.
            if (wizardFlow == "SignUp")
            {
                return Resource.Layout.Toolbar_Stepper_CloseButton;
            }

            return base.GetToolbarLayoutId();
        }
    }
}
