/*
 * Adapts the generic CameraX capture screen to CameraFrontViewModel. Preview binding, capture,
 * decoding and cropping all come from the base class, and this class only adds setup for the
 * on-screen guides.
 */
using System;
using Android.App;
using Android.Content.PM;
using BelteZo.Core.Modules.Camera;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using BelteZo.Models.KYC;

namespace BelteZo.Droid.Core.Camera.CameraX
{
    /// <summary>
    /// Front capture; the help image and overlay follow the chosen document type, and other types
    /// keep the defaults from the layout.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CameraXFrontActivity : CameraXActivity<CameraFrontViewModel>
    {
        public CameraXFrontActivity()
        {
        }
        public CameraXFrontActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
        protected override void SetupControls()
        {
            base.SetupControls();

            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                    // The null-conditional calls let a layout without a help image or overlay skip
                    // these steps instead of failing.
                    HelpImageView?.SetImageResourceEx(this, Resource.Drawable.photo_id);
                    // The base class crops each captured photo to this overlay's FrameRect, so
                    // this choice also sets the crop area.
                    CameraOverlay?.Setup(Resource.Drawable.ic_cameraoverlay_idcard);
                    break;

                case IdentificationDocumentType.Passport:
                    HelpImageView?.SetImageResourceEx(this, Resource.Drawable.photo_passport);
                    CameraOverlay?.Setup(Resource.Drawable.ic_cameraoverlay_passport);
                    break;
            }
        }
    }
}
