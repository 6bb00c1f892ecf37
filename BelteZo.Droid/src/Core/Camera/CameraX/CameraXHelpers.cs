/*
 * Crops a captured bitmap to the area under an on-screen frame by scaling the frame's window
 * coordinates by the ratio of bitmap size to preview size. When a crop is attempted, the input
 * bitmap is recycled whether a cropped copy or null is returned. When inputs are missing or an
 * exception is thrown, the input comes back unchanged and is not recycled.
 */
using System;
using Android.Graphics;
using AndroidX.Camera.View;
using Math = System.Math;
using BelteZo.Base.Utilities;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Bootstrap;

namespace BelteZo.Droid.Core.Camera.CameraX
{
    public static class CameraXHelpers
    {
        public static Bitmap CropImageFromCamera(Bitmap bitmap, RectF bounds, PreviewView cameraPreview)
		{
			var shouldRecycle = false;

			try
			{
				// Missing data, or a preview that is not laid out yet, returns the input
				// untouched.
				if (bitmap == null || bounds == null || cameraPreview == null ||
				    cameraPreview.Width == 0 || cameraPreview.Height == 0)
				{
					return bitmap;
				}

				shouldRecycle = true;

				// Get the coordinates of the frame have to crop, based on the window
				var xPointFromMainWindow = bounds.Left;
				var yPointFromMainWindow = bounds.Top;
				var frameWidth = bounds.Width();
				var frameHeight = bounds.Height();

				// E.g. a 1500-pixel-wide bitmap under a 1000-pixel-wide preview gives 1.5, so a
				// frame left edge of 100 maps to x 150 when the preview's Left is 0.
				var heightScaleFactor = (float) bitmap.Height / cameraPreview.Height;
				var widthScaleFactor = (float) bitmap.Width / cameraPreview.Width;

				// Get frame coordinates in the Image
				var cropX = (xPointFromMainWindow + Math.Abs(cameraPreview.Left)) * widthScaleFactor;
				var cropY = (yPointFromMainWindow - Math.Abs(cameraPreview.Top)) * heightScaleFactor;

				// Calculate the size of the frame have to crop, in the Image
				var cropWidth = frameWidth * widthScaleFactor;
				var cropHeight = frameHeight * heightScaleFactor;

				// A crop running past the right or bottom edge is rejected and null is returned,
				// with the input still recycled.
				var rightBound = (cropX + cropWidth) <= bitmap.Width;
				var bottomBound = (cropY + cropHeight) <= bitmap.Height;

				if (rightBound && bottomBound)
				{					
					return Bitmap.CreateBitmap(bitmap, (int) cropX, (int) cropY, (int) cropWidth, (int) cropHeight);
				}
				
				return null;
			}
			catch (Exception e)
			{
				Container.Current.Resolve<IEventTrackingManager>().ErrorAsync(e).FireAndForgetSafeAsync();

				shouldRecycle = false;
				return bitmap;
			}
			finally
			{
				if (shouldRecycle)
				{
					bitmap?.Recycle();
				}
			}
		}
    }
}
