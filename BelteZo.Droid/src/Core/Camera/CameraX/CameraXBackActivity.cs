/*
 * Portrait-locked capture screen built on the shared CameraX flow with the back camera. After base
 * setup it sets the photo_back help image and the ic_cameraoverlay_idcard overlay that framing and
 * cropping use.
 */
using System;
using Android.App;
using Android.Content.PM;
using BelteZo.Core.Modules.Camera;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.Camera.CameraX
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CameraXBackActivity : CameraXActivity<CameraBackViewModel>
    {
        public CameraXBackActivity()
        {
        }
        public CameraXBackActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
        protected override void SetupControls()
        {
            base.SetupControls();

            HelpImageView?.SetImageResourceEx(this, Resource.Drawable.photo_back);
            CameraOverlay?.Setup(Resource.Drawable.ic_cameraoverlay_idcard);
        }
    }
}
