/*
 * Bridges CameraX's save-to-file result into .NET. A successful save hands the saved URI, as a
 * string, to the delegate given at construction. A failure never reaches that delegate and is only
 * reported to the event tracker resolved from the container.
 */
using System;
using AndroidX.Camera.Core;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using Java.Lang;

namespace BelteZo.Droid.Controls.Camera.CameraX.Listeners
{
	// ReSharper disable once InconsistentNaming
	public class CameraXImageSaveCallback : Java.Lang.Object, ImageCapture.IOnImageSavedCallback
    {
        private readonly Action<string> _imageSavedCallback;

		public CameraXImageSaveCallback(Action<string> imageSavedCallback)
		{
			_imageSavedCallback = imageSavedCallback;
		}

		public void OnError(ImageCaptureException ex)
		{
			var eventTracker = Container.Current.Resolve<IEventTrackingManager>();
			eventTracker.ErrorAsync(ex).FireAndForgetSafeAsync();
		}

		public void OnImageSaved(ImageCapture.OutputFileResults photoFile)
        {
	        // SavedUri may be null, and then the delegate receives null.
	        _imageSavedCallback.Invoke(photoFile.SavedUri?.ToString());
        }
	}
}
