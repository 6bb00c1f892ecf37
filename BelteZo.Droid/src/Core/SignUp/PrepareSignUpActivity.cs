/*
 * Signup preparation step that changes only its chrome. In the SignUp wizard flow it uses the
 * stepper toolbar with a close button, and it relabels the inherited continue button with the
 * CreateAccount_Ready text.
 */
using System;
using Android.App;
using Android.Content.PM;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.SignUp
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PrepareSignUpActivity : WizardStepActivityBase<PrepareSignUpViewModel>
    {
        protected override int LayoutId => Resource.Layout.Page_PrepareSignUp;

        protected override int GetToolbarLayoutId()
        {
            // Any flow other than SignUp, null included, falls back to the base toolbar layout.
            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                return Resource.Layout.Toolbar_Stepper_CloseButton;
            }

            return base.GetToolbarLayoutId();
        }

        public PrepareSignUpActivity()
        {
        }

        public PrepareSignUpActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            var continueButton = ContinueButton;
            // Skips relabelling when the layout has no continue button.
            if (continueButton == null)
                return;
            UIHelpers.SetText(continueButton, LocalizationHelpers.GetString("CreateAccount_Ready"));
        }
    }
}
