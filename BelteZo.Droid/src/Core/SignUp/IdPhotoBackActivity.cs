/*
 * Takes a gallery image of the back of the identity document and sends it for validation.
 * OnActivityResult resizes the picked image and keeps it as a Base64 string in _imageBase64.
 * OnResume, which Android runs after OnActivityResult when returning from the picker, posts that
 * string to the view model's ValidateIdentityImageAsyncCommand. The field carries the image
 * between these two callbacks.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.ViewServices;
using BelteZo.Models;
using BelteZo.Models.KYC;

namespace BelteZo.Droid.Core.SignUp
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class IdPhotoBackActivity : WizardStepActivityBase<IdPhotoBackViewModel>
    {
        private string? _imageBase64;

        protected override int LayoutId => Resource.Layout.activity_id_photo_back;

        public IdPhotoBackActivity()
        {
        }

        public IdPhotoBackActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(
            handle,
            transfer)
        {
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

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode,
            Intent? data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (requestCode == AndroidDialogService.SelectPictureFromGalleryResultId &&
                resultCode == Android.App.Result.Ok)
            {
                if (data?.Data == null)
                    return;

                // The using block disposes the resized bitmap once it is encoded, so only the
                // string is kept. A cancelled pick, or one with no URI, leaves any earlier pending
                // image unchanged.
                using (var resizedImage = ImageHelpers.ResizeBitmapFromUri(this, data.Data, 1000))
                {
                    _imageBase64 = resizedImage.ToBase64String(100);
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            var documentType = NavigationServiceParameters.KYC.IdentificationDocumentType;

            if (documentType == IdentificationDocumentType.Passport ||
                documentType == IdentificationDocumentType.EmiratesId)
            {
                if (!string.IsNullOrWhiteSpace(_imageBase64))
                {
                    // The call runs 100 ms later on the main thread. The field is read when the
                    // callback runs and then cleared, so a later resume does not send the same
                    // image again. For other document types the image stays pending and is not
                    // sent.
                    new Handler(
                            Looper.MainLooper!)
                        .PostDelayed(() =>
                        {
                            ViewModel?.ValidateIdentityImageAsyncCommand?.ExecuteNonBlockingAsync(_imageBase64)
                                .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
                            _imageBase64 = null;
                        }, 100);
                }
            }
        }
    }
}
