/*
 * Shows an example image and help text for the front of the identity document, and takes a gallery
 * image of it for validation. The picked image follows the same path as on the back-side screen:
 * OnActivityResult stores it as a Base64 string in _imageBase64, and OnResume posts it to
 * ValidateIdentityImageAsyncCommand. The example image and help text follow the view model's
 * DocumentType. They are refreshed in UpdateBindings and whenever that property changes. The help
 * button runs HelpAsyncCommand.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.ViewServices;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.KYC;

namespace BelteZo.Droid.Core.SignUp
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class IdPhotoFrontActivity : WizardStepActivityBase<IdPhotoFrontViewModel>
    {
        /// <summary>
        /// Holds the picked image while it is pending: OnActivityResult sets it and the delayed
        /// validation call clears it. While it is set, UpdateImageView shows it instead of the
        /// example drawable.
        /// </summary>
        private string? _imageBase64;

        private ButtonWithSpinner? _helpButton;
        private AppCompatImageView? _imageView;

        protected override int LayoutId => Resource.Layout.activity_id_photo_front;

        public IdPhotoFrontActivity()
        {
        }

        public IdPhotoFrontActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(
            handle,
            transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _helpButton = FindViewById<ButtonWithSpinner>(Resource.Id.helpButton);
            _imageView = FindViewById<AppCompatImageView>(Resource.Id.imageView);
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            UpdateDocumentType();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            _helpButton.BindClick(OnHelpButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _helpButton.UnbindClick(OnHelpButtonClick);
            base.UnsubscribeFromViewEvents();
        }

        protected override void Cleanup()
        {
            _helpButton = null;
            _imageView = null;

            base.Cleanup();
        }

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

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            // Property changes are matched by name, and only DocumentType refreshes the image and
            // help text.
            if(nameof(ViewModel.DocumentType) == propertyName)
            {
                UpdateDocumentType();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            var documentType = NavigationServiceParameters.KYC.IdentificationDocumentType;

        if (documentType == IdentificationDocumentType.Passport || documentType == IdentificationDocumentType.EmiratesId)
        {
            // The callback runs 100 ms later on the main thread and reads the field at that point.
            // Clearing it afterwards stops a later resume from sending the same image twice.
            if (!string.IsNullOrWhiteSpace(_imageBase64))
            {
                new Handler(
                        Looper.MainLooper!)
                    .PostDelayed(() =>
                    {
                        ViewModel?.ValidateIdentityImageAsyncCommand?.ExecuteNonBlockingAsync(_imageBase64)
                            .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
                        _imageBase64 = null;
                    },
                    100);
            }
        }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode,
            Intent? data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == AndroidDialogService.SelectPictureFromGalleryResultId &&
                resultCode == Android.App.Result.Ok)
            {
                if (data?.Data == null)
                    return;

                // A pick with no URI returns early. Otherwise the resized bitmap is disposed after
                // encoding and only the string is kept.
                using (var resizedImage = ImageHelpers.ResizeBitmapFromUri(this, data.Data, 1000))
                {
                    _imageBase64 = resizedImage.ToBase64String(100);
                }
            }
        }

        /// <summary>
        /// Starts the help command without awaiting it and hands the task to FireAndForgetSafeAsync
        /// with the view model's ErrorHandler.
        /// </summary>
        private void OnHelpButtonClick(object? sender, EventArgs e)
        {
            ViewModel?.HelpAsyncCommand?.ExecuteAsync()
                .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateDocumentType()
        {
            UpdateImageView();
            UpdateHelpTextView();
        }

        /// <summary>
        /// For an Emirates ID, the text depends on the KYC AllowPassport flag, with one string for
        /// when a passport is allowed and another for when it is not. A passport gets its own
        /// string. Unknown or any other type formats an empty string, so the button shows no text.
        /// </summary>
        private void UpdateHelpTextView()
        {
            if (_helpButton == null)
                return;

            var text = string.Empty;
            var documentType = ViewModel?.DocumentType ?? IdentificationDocumentType.Unknown;

            if (documentType == IdentificationDocumentType.EmiratesId)
            {
                var allowPassport = NavigationServiceParameters.KYC.AllowPassport;

                text = allowPassport
                    ? LocalizationHelpers.GetString("KYC_IDoNotHaveMyId_EmiratesId")
                    : LocalizationHelpers.GetString("KYC_IDoNotHaveMyId_passport_not_allowed");
            }
            else if (documentType == IdentificationDocumentType.Passport)
            {
                text = LocalizationHelpers.GetString("KYC_IDoNotHaveMyId_Passport");
            }

            var formattedText = SpannableHelpers.GetFormattedText(this, Resource.Style.CaptionRegular, text,
                Resource.Color.grey99, 14, false);
            _helpButton.SetTextFormatted(formattedText);
        }

        private void UpdateImageView()
        {
            // A pending picked image takes priority over the example drawables. The delayed
            // validation clears the field, so the picked image shows only if this method runs
            // before that call.
            if (!string.IsNullOrWhiteSpace(_imageBase64))
            {
                _imageView?.SetImageResourceEx(this, _imageBase64, ImageUrlTypes.Base64, 0, 0, false);
                return;
            }

            // Without a view model the type counts as Unknown. Unknown or any other type leaves
            // the image view unchanged.
            var documentType = ViewModel?.DocumentType ?? IdentificationDocumentType.Unknown;
            if (documentType == IdentificationDocumentType.EmiratesId)
            {
                _imageView?.SetImageResourceEx(this, Resource.Drawable.image_example_id, 0, 0);
            }
            else if (documentType == IdentificationDocumentType.Passport)
            {
                _imageView?.SetImageResourceEx(this, Resource.Drawable.image_example_passport, 0, 0);
            }
        }
    }
}
