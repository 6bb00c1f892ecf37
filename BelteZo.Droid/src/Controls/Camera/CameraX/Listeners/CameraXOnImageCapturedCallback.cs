/*
 * Forwards each in-memory CameraX capture to the delegate given at construction, which then owns
 * the IImageProxy and must close it as CameraX requires.
 */
using System;
using AndroidX.Camera.Core;

namespace BelteZo.Droid.Controls.Camera.CameraX.Listeners
{
	// ReSharper disable once InconsistentNaming
	public class CameraXOnImageCapturedCallback : ImageCapture.OnImageCapturedCallback
	{
		private readonly Action<IImageProxy> _imageAvailableCallback;

		public CameraXOnImageCapturedCallback(Action<IImageProxy> imageAvailableCallback)
		{
			_imageAvailableCallback = imageAvailableCallback;
		}

		public override void OnCaptureSuccess(IImageProxy image)
		{
			_imageAvailableCallback?.Invoke(image);
		}
	}
}
