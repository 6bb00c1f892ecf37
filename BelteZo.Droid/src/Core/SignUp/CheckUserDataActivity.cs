/*
 * Shows the identity document details read back so the user can check them, with a button to
 * retry. FindControls collects the value and title views, and SetupControls sets the titles and
 * empties the values. Each change of the view model's EmiratesIdData refills the values through
 * UpdateEmiratesIdDetails. The ID-number title depends on the KYC document type, but the values
 * come from EmiratesIdData whatever the type. A click on the try-again button runs the view
 * model's TryAgainAsyncCommand.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.KYC;

namespace BelteZo.Droid.Core.SignUp
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CheckUserDataActivity : WizardStepActivityBase<CheckUserDataViewModel>
    {
        private ButtonWithSpinner? _tryAgainButton;
        private TextView? _idNumberTextView;
        private TextView? _idNumberTitleTextView;
        private TextView? _expiryDateTextView;
        private TextView? _expiryDateTitleTextView;
        private TextView? _fullNameTextView;
        private TextView? _dateOfBirthTextView;
        private TextView? _nationalityTextView;
        private TextView? _fullNameTitleTextView;
        private TextView? _dateOfBirthTitleTextView;
        private TextView? _nationalityTitleTextView;

        protected override int LayoutId => Resource.Layout.activity_check_user_data;

        public CheckUserDataActivity()
        {
        }

        public CheckUserDataActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(
            handle,
            transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _tryAgainButton = FindViewById<ButtonWithSpinner>(Resource.Id.tryAgainButton);

            _idNumberTextView = FindViewById<TextView>(Resource.Id.idNumberTextView);
            _idNumberTitleTextView = FindViewById<TextView>(Resource.Id.idNumberTitleTextView);
            _expiryDateTextView = FindViewById<TextView>(Resource.Id.expiryDateTextView);
            _fullNameTextView = FindViewById<TextView>(Resource.Id.fullNameTextView);
            _dateOfBirthTextView = FindViewById<TextView>(Resource.Id.dateOfBirthTextView);
            _nationalityTextView = FindViewById<TextView>(Resource.Id.nationalityTextView);

            _expiryDateTitleTextView = FindViewById<TextView>(Resource.Id.expiryDateTitleTextView);
            _fullNameTitleTextView = FindViewById<TextView>(Resource.Id.fullNameTitleTextView);
            _dateOfBirthTitleTextView = FindViewById<TextView>(Resource.Id.dateOfBirthTitleTextView);
            _nationalityTitleTextView = FindViewById<TextView>(Resource.Id.nationalityTitleTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The values start empty so nothing shows until EmiratesIdData arrives. The titles are
            // fixed strings and are set only here.
            _tryAgainButton.SetText(LocalizationHelpers.GetString("CTA_TryAgain"));
            ClearEmiratesIdDetails();

            var documentType = NavigationServiceParameters.KYC.IdentificationDocumentType;

            // Only EmiratesId and Passport get a localized title; any other document type keeps
            // whatever the layout defines for the ID-number title.
            if (documentType == IdentificationDocumentType.EmiratesId)
                _idNumberTitleTextView.SetText(LocalizationHelpers.GetString("CreateAccount_EmiratesIDNumber"));
            else if (documentType == IdentificationDocumentType.Passport)
                _idNumberTitleTextView.SetText(LocalizationHelpers.GetString("KYC_PassportNumber"));

            _expiryDateTitleTextView.SetText(LocalizationHelpers.GetString("CreateAccount_ExpiryDate"));
            _fullNameTitleTextView.SetText(LocalizationHelpers.GetString("CreateAccount_FullName"));
            _dateOfBirthTitleTextView.SetText(LocalizationHelpers.GetString("CreateAccount_DateOfBirth"));
            _nationalityTitleTextView.SetText(LocalizationHelpers.GetString("CreateAccount_Nationality"));
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_tryAgainButton != null)
                _tryAgainButton.Click += TryAgainButtonClick;
        }

        /// <summary>
        /// Detaches the handler before the base teardown, mirroring SubscribeToViewEvents, so
        /// repeated subscribe and unsubscribe cycles keep one handler attached.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            if (_tryAgainButton != null)
                _tryAgainButton.Click -= TryAgainButtonClick;

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Every property name reaches the base handler, but only EmiratesIdData refreshes the
        /// detail fields.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string? propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (nameof(ViewModel.EmiratesIdData) == propertyName)
            {
                UpdateEmiratesIdDetails();
            }
        }

        /// <summary>
        /// Clears the fields first, so a null EmiratesIdData leaves all five value fields empty
        /// instead of showing a previous document. The name and both dates go through
        /// IdentificationHelpers formatting, while the document number and nationality are shown as
        /// stored.
        /// </summary>
        private void UpdateEmiratesIdDetails()
        {
            ClearEmiratesIdDetails();

            var emiratesIdData = ViewModel?.EmiratesIdData;
            if (emiratesIdData == null)
                return;

            var fullName = IdentificationHelpers.GetFormattedName(emiratesIdData.FullName);
            var expiryDate = IdentificationHelpers.GetFormattedDate(emiratesIdData.ExpiryDate);
            var dateOfBirth = IdentificationHelpers.GetFormattedDate(emiratesIdData.DateOfBirth);

            _idNumberTextView.SetText(emiratesIdData.DocumentNumber);
            _expiryDateTextView.SetText(expiryDate);
            _fullNameTextView.SetText(fullName);
            _dateOfBirthTextView.SetText(dateOfBirth);
            _nationalityTextView.SetText(ViewModel?.EmiratesIdData?.Nationality);
        }

        private void ClearEmiratesIdDetails()
        {
            _idNumberTextView.ClearText();
            _expiryDateTextView.ClearText();
            _fullNameTextView.ClearText();
            _dateOfBirthTextView.ClearText();
            _nationalityTextView.ClearText();
        }

        protected override void Cleanup()
        {
            _tryAgainButton = null;
            _idNumberTextView = null;
            _idNumberTitleTextView = null;
            _expiryDateTextView = null;
            _fullNameTextView = null;
            _dateOfBirthTextView = null;
            _nationalityTextView = null;

            base.Cleanup();
        }

        /// <summary>
        /// The "SignUp" wizard flow uses the toolbar layout with close and back actions; every
        /// other flow keeps the base class's choice.
        /// </summary>
        protected override int GetToolbarLayoutId()
        {
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "SignUp":
                    return Resource.Layout.toolbar_close_back;

                default:
                    return base.GetToolbarLayoutId();
            }
        }

        /// <summary>
        /// Passes null as the command parameter. If the view model or the command is missing, the
        /// click does nothing.
        /// </summary>
        private void TryAgainButtonClick(object? sender, EventArgs e)
        {
            ViewModel?.TryAgainAsyncCommand?.Execute(null);
        }
    }
}
