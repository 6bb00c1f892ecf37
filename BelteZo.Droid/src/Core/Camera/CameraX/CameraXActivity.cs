/*
 * Runs the CameraX preview and still capture for the camera screens and turns a captured frame
 * into a base64 image on the view model. On resume, with camera permission, it requests the camera
 * provider. Once that future completes on the main executor, it binds a shared preview and
 * image-capture group to the activity lifecycle. A capture goes to OnImageAvailable, which unbinds
 * the camera, decodes, downsamples, rotates and crops the frame to the overlay, stores the result
 * and runs OnContinue on the UI thread. An empty result or a view-model error rebinds the preview
 * for another try.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Views;
using AndroidX.Camera.Core;
using AndroidX.Camera.Lifecycle;
using AndroidX.Camera.View;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using Java.Nio;
using Java.Util.Concurrent;
using BelteZo.Base;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Camera;
using BelteZo.Droid.Controls.Camera.CameraX.Listeners;
using BelteZo.Droid.Core.SignUp;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using Google.Common.Util.Concurrent;
using Debug = System.Diagnostics.Debug;
using View = Android.Views.View;
using Math = System.Math;
using AndroidX.AppCompat.Widget;
using AndroidX.Biometric;
using BelteZo.Droid.Controls.Camera.CameraX;
using Xamarin.Essentials;
using Manifest = Android.Manifest;

namespace BelteZo.Droid.Core.Camera.CameraX
{
    /// <summary>
    /// Generic over the view model so each subclass supplies its own screen; subclasses choose the
    /// lens through SelfieMode and may replace LayoutId.
    /// </summary>
    public abstract class CameraXActivity<T> : CameraActivityBase<T> where T : CameraViewModelBase
    {
        private	IExecutor _mainExecutor;
        private CameraXOnImageCapturedCallback _imageCaptureCallback;
        /// <summary>
        /// Future for the process camera provider, created on the first start and reused on later
        /// resumes.
        /// </summary>
        private IListenableFuture _cameraBackgroundTask;
        private ImageCapture _imageCapture;
        private PreviewView _viewFinder;
        private CameraXManualFocusListener _manualFocusListener;
        private ICamera _camera;
        /// <summary>
        /// Set while a captured frame is being processed, so a second capture callback arriving
        /// meanwhile is ignored.
        /// </summary>
        private bool _processing;
        private ProcessCameraProvider _cameraProvider;
        private Preview _preview;
        /// <summary>
        /// Preview and capture are grouped so BindToLifecycle binds both together; the group is
        /// built once and reused on every rebind.
        /// </summary>
        private UseCaseGroup _useCaseGroup;
        /// <summary>
        /// Pixel bounds for GetScaleFactor: a frame wider or taller than the max is downsampled,
        /// but not so far that a side drops under the min when that can be avoided.
        /// </summary>
        private const int MinOutputImageWidthHeight = 750;
        private const int MaxOutputImageWidthHeight = 1500;

        protected override int LayoutId => Resource.Layout.activity_cameraX;

        #region Constructors

        protected CameraXActivity()
        {
        }

        protected CameraXActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion
        
        #region Base Methods

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_viewFinder != null)
            {
                // Touches on the preview go to ManualFocus as tap-to-focus.
                _manualFocusListener = new CameraXManualFocusListener(ManualFocus);
                _viewFinder.SetOnTouchListener(_manualFocusListener);
            }
        }
        protected override void UnsubscribeFromViewEvents()
        {
            _viewFinder?.SetOnTouchListener(null);
            _manualFocusListener = null;
			
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Without camera permission nothing is started; StartCameraBackgroundTask checks
            // permission again itself.
            if (!HasCameraPermission())
                return;
			
            StartCameraBackgroundTask();
        }

        protected override void FindControls()
        {
            base.FindControls();
            _viewFinder = FindViewById<PreviewView>(Resource.Id.viewFinder);
        }

        protected override void Cleanup()
        {
            base.Cleanup();

            _viewFinder?.SetOnTouchListener(null);
            _viewFinder = null;
            _imageCapture = null;
            _manualFocusListener = null;
        }
        protected override void DoOnTakePicture()
        {
            // Nothing can be captured until BindPreview has created the capture use case.
            if (_imageCapture == null)
            {
                return;
            }
            
            _mainExecutor ??= ContextCompat.GetMainExecutor(this);

            // The executor and callback are created once and reused, so every capture result
            // arrives on the main thread through OnImageAvailable.
            _imageCaptureCallback ??= new CameraXOnImageCapturedCallback(OnImageAvailable);
            _imageCapture?.TakePicture(_mainExecutor, _imageCaptureCallback);
        }
        protected override void OnContinue()
        {
            // A non-empty image means processing produced a result and the base flow continues;
            // otherwise the camera is rebound and capture re-enabled for another try.
            if (!string.IsNullOrWhiteSpace(ViewModel?.ImageBase64))
            {
                base.OnContinue();
            }
            else
            {
                BindPreview();
                SetCanTakePicture(true);
            }
        }
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if(propertyName == nameof(ViewModel.HasError))
            {
                DoOnError();
            }
        }
        #endregion

        #region Methods
        private void StartCameraBackgroundTask()
        {
            if (!HasCameraPermission())
            {
                return;
            }

            try
            {
                _cameraBackgroundTask ??= ProcessCameraProvider.GetInstance(this);
				_mainExecutor ??= ContextCompat.GetMainExecutor(this);
				// The listener runs OnCameraProviderReady on the main thread after the provider
				// future completes, so Get there returns without waiting.
				_cameraBackgroundTask.AddListener(new Java.Lang.Runnable(OnCameraProviderReady), _mainExecutor);
			}
            catch (Exception e)
            {
                // The failure is reported to event tracking, then rethrown wrapped, with the
                // generic error name as the message.
                Container.Resolve<IEventTrackingManager>().ErrorAsync(e).FireAndForgetSafeAsync();
                throw new Exception(nameof(Errors.Generic), e);
            }
        }
        private void OnCameraProviderReady()
        {
            // The view finder may already be released by Cleanup before the provider is ready.
            if (_viewFinder == null)
            {
                return;	
            }

            _cameraProvider = _cameraBackgroundTask.Get() as ProcessCameraProvider;
            if(_cameraProvider == null)
            {
                return;	
            }

            BindPreview();
        }
        private void ManualFocus(float touchX, float touchY)
        {
            if(_camera?.CameraControl == null || _viewFinder == null)
            {
                return;
            }

            try
            {
                // Capture is blocked while focus and metering run, and re-enabled in the
                // completion listener or on an exception.
                SetCanTakePicture(false);

                // Converts the touch position in view coordinates into a point the camera can
                // meter on.
                var meteringPoint = _viewFinder.MeteringPointFactory.CreatePoint(touchX, touchY);
                var action = new FocusMeteringAction.Builder(meteringPoint).Build();

                _mainExecutor ??= ContextCompat.GetMainExecutor(this);
                _camera?.CameraControl?.StartFocusAndMetering(action).AddListener(new Java.Lang.Runnable(() =>
                {
                    SetCanTakePicture(true);

                }), _mainExecutor);
            }
            catch (Exception e)
            {
                Container.Resolve<IEventTrackingManager>().ErrorAsync(e).FireAndForgetSafeAsync();
                SetCanTakePicture(true);
            }
        }
        private void OnImageAvailable(IImageProxy image)
        {
            if (_processing) return;
            _processing = true;
			
            try
            {
                // The camera is unbound before processing; OnContinue or the error path binds it
                // again.
                UnbindPreview();

                // ProcessOutput returns null when any step yields nothing, which makes OnContinue
                // rebind instead of proceeding.
                ViewModel.ImageBase64 = ProcessOutput(image);
                RunOnUiThread(OnContinue);
            }
            catch (Exception e)
            {
                // On an exception the camera is restored before rethrowing, and the finally block
                // still clears _processing.
                SetCanTakePicture(true);
                BindPreview();
                Container.Resolve<IEventTrackingManager>().ErrorAsync(e).FireAndForgetSafeAsync();

                throw new Exception(nameof(Errors.Generic), e);
            }
            finally
            {
                _processing = false;
            }
        }
        private void BindPreview()
        {
            if (!HasCameraPermission() || _cameraProvider == null || _viewFinder == null)
            {
                return;
            }

            // Everything is unbound first, so a rebind after a capture or an error starts with no
            // use cases bound.
            UnbindPreview();

            var rotation = WindowManager.DefaultDisplay.Rotation;
            var displaySize = this.GetDisplaySize();
            
            // Use cases are built only on the first bind, so the display rotation and size read
            // here stay fixed for later rebinds; capture favours quality with the flash off.
            _imageCapture ??= new ImageCapture.Builder()
                                              .SetFlashMode(ImageCapture.FlashModeOff)
                                              .SetCaptureMode(ImageCapture.CaptureModeMaximizeQuality)
                                              .SetTargetRotation((int) rotation)
                                              .SetTargetResolution(new Android.Util.Size(displaySize.Width, displaySize.Height))
                                              .Build();

            _preview ??= new Preview.Builder()
                                    .SetTargetRotation((int) rotation)
					                .SetTargetResolution(new Android.Util.Size(displaySize.Width, displaySize.Height))
					                .Build();

            _useCaseGroup ??= new UseCaseGroup.Builder().AddUseCase(_preview).AddUseCase(_imageCapture).Build();

            // Binding to this activity ties the camera to the activity lifecycle; the returned
            // camera is kept for ManualFocus.
            _camera = _cameraProvider.BindToLifecycle(this, GetLensFacing(), _useCaseGroup);
            // The surface is attached after binding so preview frames render into the view finder.
            _preview.SetSurfaceProvider(_viewFinder.SurfaceProvider);
        }
        private void UnbindPreview()
        {
            if (!HasCameraPermission())
            {
                return;
            }

            _cameraProvider?.UnbindAll();
        }
        private CameraSelector GetLensFacing()
        {
            var lensFacing = CameraSelector.DefaultBackCamera;
			
            // The back camera is used unless selfie mode is on and the device has a front camera.
            if (SelfieMode && _cameraProvider.HasCamera(CameraSelector.DefaultFrontCamera))
            {
                lensFacing = CameraSelector.DefaultFrontCamera;
            }
			
            return lensFacing;
        }
        private String ProcessOutput(IImageProxy imageProxy)
        {
            Bitmap bitmap = null;
            string image = string.Empty;
            try
            {
                // Forces a collection before allocating the byte array and bitmaps for a full-size
                // frame.
                GC.Collect();

                // Plane 0 holds the encoded image bytes that BitmapFactory decodes below; no
                // planes or no buffer gives null.
                var dataBuffer = imageProxy?.GetPlanes()?.Any() == true ? imageProxy?.GetPlanes()?[0].Buffer : null;
                if (dataBuffer == null)
                {
                    return null;
                }

                // Rewinding sets the position to 0, so Remaining covers the whole buffer.
                dataBuffer.Rewind();

                byte[] imageBytes = new byte[dataBuffer.Remaining()];
                if (imageBytes.Length == 0)
                {
                    return null;
                }
                
                dataBuffer.Get(imageBytes);

                // A bounds-only decode fills OutWidth and OutHeight without allocating pixels, so
                // the sample size can be chosen before the real decode.
                var options = new BitmapFactory.Options
                {
                    InJustDecodeBounds = true
                };
                var boundsOnlyBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length, options);
                boundsOnlyBitmap?.Dispose();

                var originalWidth = options.OutWidth;
                var originalHeight = options.OutHeight;

                // E.g. a 4000 by 3000 frame gives a sample size of 2, so the real decode is about
                // 2000 by 1500.
                var sampleFactor = this.GetScaleFactor(originalWidth, originalHeight);
                
                options.InSampleSize = sampleFactor;
                options.InJustDecodeBounds = false;

                bitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length, options);
                if (bitmap == null)
                {
                    return null;
                }
                
                // Turns the pixels upright using the rotation CameraX reports for this frame.
                bitmap = bitmap.RotateImage(imageProxy.ImageInfo.RotationDegrees);
                if (bitmap == null)
                {
                    return null;
                }
                
                // Crops to the overlay frame mapped into bitmap coordinates; a frame running past
                // the bitmap edge yields null.
                bitmap = CameraXHelpers.CropImageFromCamera(bitmap, CameraOverlay?.FrameRect, _viewFinder);
                if (bitmap == null)
                {
                    return null;
                }

                // Quality passed to the compression inside ToBase64String.
                const int compressQuality = 90;

                image = bitmap.ToBase64String(compressQuality);
            }
            catch
            {
                throw;
            }
            finally
            {
                // The last bitmap held here is recycled once its base64 string exists, or after a
                // failure.
                bitmap?.Recycle();
            }

            return image;
        }
        /// <summary>
        /// Returns an integer divisor for the decoder. E.g. for 4000 by 600, the ratios 2 and 0
        /// give 2; 2000 by 300 is under 750, so it drops to 1, which is still short, and the loop
        /// stops at 1.
        /// </summary>
        private int GetScaleFactor(int originalWidth, int originalHeight)
        {
            var scaleFactor = 1;
            var shouldScale = originalWidth > MaxOutputImageWidthHeight || originalHeight > MaxOutputImageWidthHeight;
            if (!shouldScale)
            {
                return scaleFactor;
            }
			
            scaleFactor = Math.Max(originalWidth / MaxOutputImageWidthHeight, originalHeight / MaxOutputImageWidthHeight); // Start from the whole-number ratio of the larger side to the maximum size.
            var scaledOriginalWidth = originalWidth / scaleFactor; // Get new width & height using scale factor.
            var scaledOriginalHeight = originalHeight / scaleFactor;

            while (scaledOriginalWidth < MinOutputImageWidthHeight || scaledOriginalHeight < MinOutputImageWidthHeight) // Decrease scale factor while width or height are below the minimum size.
            {
				if (scaleFactor == 1) // Scale factor can't be zero.
					break;

                scaleFactor--;
                scaledOriginalWidth = originalWidth / scaleFactor;
                scaledOriginalHeight = originalHeight / scaleFactor;
            }
            return scaleFactor;
        }
        /// <summary>
        /// Rebinds only when HasError is true; clearing the error does nothing here.
        /// </summary>
        private void DoOnError()
        {
            if (ViewModel?.HasError ?? false)
            {
                BindPreview();
            }
        }
        #endregion
    }
}
