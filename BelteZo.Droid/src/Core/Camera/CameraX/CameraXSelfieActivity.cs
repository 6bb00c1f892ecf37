/*
 * Portrait-locked selfie capture screen on the shared CameraX flow, with its own layout and an
 * example help image.
 */
using System;
using Android.App;
using Android.Content.PM;
using BelteZo.Core.Modules.Camera;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.Camera.CameraX
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CameraXSelfieActivity : CameraXActivity<CameraSelfieViewModel>
    {
        /// <summary>
        /// True makes GetLensFacing choose the front camera when the device has one.
        /// </summary>
        protected override bool SelfieMode => true;
        protected override int LayoutId => Resource.Layout.activity_cameraX_selfie;

        public CameraXSelfieActivity()
        {
        }
        public CameraXSelfieActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
        protected override void SetupControls()
        {
            base.SetupControls();
            HelpImageView?.SetImageResourceEx(this, Resource.Drawable.photo_selfie_example);
        }
    }
}
