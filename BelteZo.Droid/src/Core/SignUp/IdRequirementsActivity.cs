/*
 * Shows the list of identity-document requirements for a KYC signup step and fits its texts to the
 * document type in NavigationServiceParameters.KYC. FindControls looks up the views. SetupControls
 * then picks the continue-button, title and help texts for EmiratesId or Passport, and in the
 * PinRevealUpdateEmiratesId flow it shows a close button in place of the toolbar. The requirements
 * list is rebuilt from ViewModel.Requirements when bindings update and again whenever that
 * property changes. The help button runs IDoNotHaveMyEmiratesIdCommand and the close button runs
 * NavigateCommand; neither is awaited, and failures go to the view model's ErrorHandler.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.KYC;

namespace BelteZo.Droid.Core.SignUp
{
    /// <summary>
    /// Portrait-locked page bound to IdRequirementsViewModel through ActivityBase rather than
    /// WizardStepActivityBase, unlike the other signup steps here.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class IdRequirementsActivity : ActivityBase<IdRequirementsViewModel>
    {
        private ButtonWithSpinner _helpButton;
        private TextView _stepTitleTextView;
        private AppCompatImageButton _closeButton;
        private NestedRecyclerView _requirementsRecyclerView;

        protected override int LayoutId => Resource.Layout.Page_IdRequirements;

        public IdRequirementsActivity()
        {
        }

        /// <summary>
        /// Used when the Android runtime wraps an existing Java instance through a JNI handle.
        /// </summary>
        public IdRequirementsActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // The list is also built here, not only on property change, so requirements already
            // set before any change notification still appear.
            UpdateRequirements();
        }

        protected override void FindControls()
        {
            base.FindControls();
            _helpButton = FindViewById<ButtonWithSpinner>(Resource.Id.helpButton);
            _stepTitleTextView = FindViewById<TextView>(Resource.Id.stepTitleTextView);
            _closeButton = FindViewById<AppCompatImageButton>(Resource.Id.closeButton);
            _requirementsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.requirementsRecyclerView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            SetupContinueButton();
            SetupStepTitle();
            // Defaults come first: the close button is hidden and the toolbar is shown. Only the
            // PinRevealUpdateEmiratesId flow reverses both, so any other flow value, null
            // included, keeps the toolbar.
            UIHelpers.SetVisible(_closeButton, false);
            UIHelpers.SetVisible(Toolbar, true);
            if (NavigationServiceParameters.WizardFlow == "PinRevealUpdateEmiratesId")
            {
                UIHelpers.SetVisible(_closeButton, true);
                UIHelpers.SetVisible(Toolbar, false);
            }

            SetupHelpTextView();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(_closeButton, CloseButtonOnClick);
            UIHelpers.BindClick(_helpButton, OnHelpButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_closeButton, CloseButtonOnClick);
            UIHelpers.UnbindClick(_helpButton, OnHelpButtonClick);
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only a Requirements change rebuilds the list; every other property name gets the
            // base handling alone.
            if (propertyName == nameof(IdRequirementsViewModel.Requirements))
            {
                UpdateRequirements();
            }
        }

        protected override void Cleanup()
        {
            _helpButton = null;
            _stepTitleTextView = null;
            base.Cleanup();
        }

        private void OnHelpButtonClick(object sender, EventArgs e)
        {
            // If the view model or command is null, the chain does nothing. The task is not
            // awaited, and its errors are routed to ErrorHandler.
            ViewModel?.IDoNotHaveMyEmiratesIdCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void CloseButtonOnClick(object sender, EventArgs e)
        {
            ViewModel?.NavigateCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateRequirements()
        {
            // Returns without effect when the recycler view has not been found, for example if
            // this runs before FindControls has assigned it.
            if (_requirementsRecyclerView == null)
            {
                return;
            }

            // A new adapter is created and attached on every call, so each refresh replaces the
            // previous adapter and its data. The current document type is passed in with the
            // requirements.
            var adapter = new IdRequirementsAdapter(this);
            _requirementsRecyclerView.SetAdapter(adapter);

            adapter.SetData(
                ViewModel?.Requirements,
                NavigationServiceParameters.KYC.IdentificationDocumentType);
            _requirementsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
        }

        private void SetupHelpTextView()
        {
            if (_helpButton == null)
            {
                return;
            }
            // Starts empty, so a document type other than EmiratesId or Passport sets the help
            // button text to an empty string.
            var stringRes = string.Empty;

            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                // For EmiratesId the wording depends on AllowPassport: true picks the EmiratesId
                // variant, false the passport-not-allowed variant.
                var isPassportAllowed = NavigationServiceParameters.KYC.AllowPassport;
                stringRes = isPassportAllowed ? LocalizationHelpers.GetString("KYC_IDoNotHaveMyId_EmiratesId") : LocalizationHelpers.GetString("KYC_IDoNotHaveMyId_passport_not_allowed");
                break;
                case IdentificationDocumentType.Passport:
                stringRes = LocalizationHelpers.GetString("KYC_IDoNotHaveMyId_Documents");
                break;
            }

            UIHelpers.SetText(_helpButton, stringRes);
        }

        private void SetupContinueButton()
        {
            // Unlike the help text, the continue button keeps its existing text for any document
            // type without a case here.
            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("CreateAccount_Have_EmiratesId"));
                break;
                case IdentificationDocumentType.Passport:
                UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("CreateAccount_Have_Documents"));
                break;
            }
        }

        private void SetupStepTitle()
        {
            // A document type without a case here leaves the step title unchanged.
            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                UIHelpers.SetText(_stepTitleTextView, LocalizationHelpers.GetString("KYC_IdRequirements_EmiratesId_Title"));
                break;
                case IdentificationDocumentType.Passport:
                UIHelpers.SetText(_stepTitleTextView, LocalizationHelpers.GetString("KYC_IdRequirements_Title"));
                break;
            }
        }
    }
}
