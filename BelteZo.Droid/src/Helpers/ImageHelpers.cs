/*
 * Converts Android bitmaps to and from Base64 text, rotates them, rasterizes drawables, decodes
 * downsampled images from content URIs and loads images into AppCompatImageView controls. The
 * loading methods share one pattern: return early on a missing view or source, get a request
 * builder from the context, optionally apply OverrideSize and CenterCrop, then hand it to
 * IntoImageView or IntoCircleImageView. RotateImage reports failures through the
 * IEventTrackingManager resolved from the bootstrap container instead of throwing.
 */
using System;
using System.IO;
using AndroidX.AppCompat.Widget;
using Android.Content;
using Android.Graphics;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Models;

namespace BelteZo.Droid.Helpers
{
    public static class ImageHelpers
    {
        public static Bitmap FromBase64String(string input)
        {
            // A null input returns null without decoding, and BitmapFactory itself returns null
            // for bytes it cannot decode.
            var base64Array = input?.ToByteArray();
            if (base64Array == null)
                return null;
            
            return BitmapFactory.DecodeByteArray(base64Array, 0, base64Array.Length);
        }

        public static string ToBase64String(this Bitmap bitmap, int imageQuality = 100)
        {
            if (bitmap == null)
                return null;
            
            using var stream = new MemoryStream();
            // The output is always JPEG, so imageQuality follows Compress's 0 to 100 range and any
            // transparency is dropped.
            bitmap.Compress(Bitmap.CompressFormat.Jpeg, imageQuality, stream);
            var byteArray = stream.ToArray();
            return byteArray.ToBase64String();
        }

        public static Bitmap RotateImage(this Bitmap bitmap, int degrees)
        {
            if (bitmap == null)
                return null;

            // A zero rotation returns the same bitmap without recycling it, unlike the other
            // non-null paths.
            if (degrees == 0)
                return bitmap;

            try
            {
                Matrix matrix = new();

                matrix.PostRotate(degrees);
                var rotatedBitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                
                return rotatedBitmap;
            }
            catch (Exception ex)
            {
                var eventTrackingService = BelteZo.Base.Bootstrap.Container.Current.Resolve<IEventTrackingManager>();
                eventTrackingService.ErrorAsync(ex).FireAndForgetSafeAsync();
                return null;
            }
            finally
            {
                // Runs on success and on failure, so once a rotation is attempted the caller's
                // original bitmap is recycled and must not be drawn again; only the returned
                // bitmap stays usable.
                bitmap?.Recycle();
            }
        }
        
        public static Bitmap GetBitmap(Context context, int drawableResourceId)
        {
            var drawable = ResourceHelpers.GetDrawable(context, drawableResourceId);
            // Renders the drawable at its intrinsic size into a new ARGB_8888 bitmap, with bounds
            // set to the full canvas so the drawable fills it.
            var bitmap = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);
            
            drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
            drawable.Draw(canvas);
            
            return bitmap;
        }

        public static void LoadGIF(this AppCompatImageView imageView, Context context, int imageResourceId, int? loopCount = null)
        {
            if (imageView == null)
                return;

            // Nothing is loaded for a null view, a null context or a resource id of zero or less;
            // loopCount is passed through as is, including null.
            if (imageResourceId <= 0 || context == null)
                return;
            
            var request = context.FromGIF(imageResourceId, loopCount);
            request.IntoImageView(imageView);
        }

        public static void SetImageResourceEx(this AppCompatImageView imageView, Context context, int imageResourceId, int w = 0, int h = 0)
        {
            if (imageView == null)
                return;

            if (imageResourceId <= 0 || context == null)
                return;
            
            var requestBuilder = context.From(imageResourceId);
            // The size override applies only when both sides are positive, so w 200 with h 0 loads
            // without any override.
            requestBuilder = w <= 0 || h <= 0 ? requestBuilder : requestBuilder.OverrideSize(w, h);
            requestBuilder.IntoImageView(imageView);
        }
        
        public static void SetImageResourceEx(this AppCompatImageView imageView, Context context, string url, ImageUrlTypes imageUrlType = ImageUrlTypes.Url, int w = 0, int h = 0, bool round = false)
        {
            if (imageView == null || string.IsNullOrWhiteSpace(url))
                return;
            
            var requestBuilder = context.From(url, imageUrlType);
            requestBuilder = w <= 0 || h <= 0 ? requestBuilder : requestBuilder.OverrideSize(w, h);
            // round is used only when true, so false skips the CenterCrop call entirely.
            requestBuilder = round ? requestBuilder.CenterCrop(round) : requestBuilder;
            requestBuilder.IntoImageView(imageView);
        }

        public static void SetCircleImageResourceEx(this AppCompatImageView imageView, Context context, string url, ImageUrlTypes imageUrlType, int w = 0, int h = 0, bool round = false)
        {
            // Follows the same steps as the URL overload of SetImageResourceEx but ends in
            // IntoCircleImageView, and any exception is swallowed so the view is left as it was.
            try
            {
                if (imageView == null || string.IsNullOrWhiteSpace(url))
                    return;

                var requestBuilder = context.From(url, imageUrlType);
                requestBuilder = w <= 0 || h <= 0 ? requestBuilder : requestBuilder.OverrideSize(w, h);
                requestBuilder = round ? requestBuilder.CenterCrop(round) : requestBuilder;
                requestBuilder.IntoCircleImageView(imageView);
            }
            catch
            {
                // ignored
            }
        }
        
        public static Bitmap ResizeBitmapFromUri(Context context, Android.Net.Uri uri, int requiredSize)
        {
            // A null uri is treated like Uri.Empty, and both return null before any stream is
            // opened.
            if ((uri is null ? Android.Net.Uri.Empty : uri) == Android.Net.Uri.Empty)
                return null;

            var contentResolver = context.ContentResolver;

            // InJustDecodeBounds makes this first pass fill only OutWidth and OutHeight without
            // allocating pixels.
            var boundsOptions = new BitmapFactory.Options(){ InJustDecodeBounds = true };
            using (BitmapFactory.DecodeStream(contentResolver.OpenInputStream(uri), null, boundsOptions))
            {
                var width = boundsOptions.OutWidth;
                var height = boundsOptions.OutHeight;
                var scale = 1;
                // Halves until both sides are below requiredSize. Example: 4000x3000 with
                // requiredSize 1000 gives scale 8 (2000x1500, 1000x750, then 500x375; it does not
                // stop at 4 because 1000 is not below 1000). A requiredSize of 0 or less never ends.
                while (true)
                {
                    if (width < requiredSize && height < requiredSize)
                        break;

                    width /= 2;
                    height /= 2;
                    scale *= 2;
                }
                
                var decodeOptions = new BitmapFactory.Options { InSampleSize = scale };
                // A fresh input stream is opened because the bounds pass consumed the first one;
                // an InSampleSize of 8 decodes the 4000x3000 example at 500x375.
                var bitmap = BitmapFactory.DecodeStream(contentResolver.OpenInputStream(uri), null, decodeOptions);
            
                return bitmap;
            }
        }
    }
}
