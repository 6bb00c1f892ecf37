/*
 * Wraps Glide image loading in null-tolerant extension methods so that calls chain like
 * context.From(...).OverrideSize(...).IntoImageView(view). RequestManager is the single gate: it
 * returns null unless the context is an AppCompatActivity that is neither finishing nor destroyed.
 * Every later helper passes a null builder straight through, so the whole chain quietly does
 * nothing in that case. The two Into methods end the chain: they apply WithCache and fit-centre
 * scaling, then start the load.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.AppCompat.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Load.Resource.Gif;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Droid.Helpers;

public static class GlideHelpers
{
    /// <see cref="https://stackoverflow.com/questions/52552880/glide-exception-you-cannot-start-a-load-for-a-destroyed-activity"/>
    public static RequestManager RequestManager(Android.Content.Context context)
    {
        var isValidContext = IsValidContext(context);
        if (!isValidContext)
        {
            return null;
        }

        return Glide.With(context);
    }

    /// <summary>
    /// Loads a drawable resource by id; any exception is logged and turned into a null builder
    /// instead of propagating.
    /// </summary>
    public static RequestBuilder From(this Android.Content.Context context, int imageResourceId)
    {
        try
        {
            var requestManager = RequestManager(context);
            return requestManager?.Load(imageResourceId);
        }
        catch (System.Exception ex)
        {
            MonitoringHelpers.LogError("[FE] [GLIDE] " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Unlike the resource overload above, this has no try/catch. The loop-count listener is
    /// attached only when a count is given and a builder exists.
    /// </summary>
    public static RequestBuilder FromGIF(this Android.Content.Context context, int imageResourceId, int? loopCount = null)
    {
        var requestManager = RequestManager(context);
        var requestBuilder = requestManager?.Load(imageResourceId);
        if (loopCount.HasValue && requestBuilder != null)
        {
            requestBuilder.AddListener(new GlideGIFRequestListener(loopCount));
        }

        return requestBuilder;
    }

    /// <see cref="https://bumptech.github.io/glide/int/static.html"/>
    public static RequestBuilder From(this Android.Content.Context context, string url, ImageUrlTypes imageUrlType)
    {
        RequestBuilder requestBuilder = null;
        if (!string.IsNullOrWhiteSpace(url))
        {
            var requestManager = RequestManager(context);
            if (requestManager != null)
            {
                switch (imageUrlType)
                {
                    case ImageUrlTypes.Base64:
                        var data = url.ToByteArray();
                        var length = data?.Length ?? 0;
                        if (length > 0)
                        {
                            // Base64 content is first decoded to bytes and then loaded as a
                            // bitmap, so a non-empty byte array is required.
                            requestBuilder = requestManager.AsBitmap().Load(data);
                        }
                        break;
                    case ImageUrlTypes.Url:
                        requestBuilder = requestManager.Load(url);
                        break;
                    case ImageUrlTypes.LocalUri:
                        requestBuilder = requestManager.Load(url);
                        break;
                }
            }
        }

        return requestBuilder;
    }

    public static RequestBuilder WithCache(this RequestBuilder requestBuilder)
    {
        if (requestBuilder != null)
        {
            // Glide chooses the disk cache strategy, and the memory cache is bypassed, so each
            // load reads from the disk cache or the source rather than memory.
            requestBuilder = requestBuilder.SetDiskCacheStrategy(DiskCacheStrategy.Automatic).SkipMemoryCache(true);
        }

        return requestBuilder;
    }

    public static RequestBuilder OverrideSize(this RequestBuilder requestBuilder, int w, int h)
    {
        // Both dimensions must be positive; a zero or negative width or height leaves the
        // builder's sizing unchanged.
        if (requestBuilder != null && w > 0 && h > 0)
        {
            requestBuilder = requestBuilder.Override(w, h);
        }

        return requestBuilder;
    }

    public static RequestBuilder CenterCrop(this RequestBuilder requestBuilder, bool crop)
    {
        // When crop is true this applies CircleCrop; when crop is false the builder is returned
        // unchanged.
        if (requestBuilder != null && crop)
        {
            requestBuilder = requestBuilder.CircleCrop();
        }

        return requestBuilder;
    }

    public static void IntoImageView(this RequestBuilder requestBuilder, AppCompatImageView imageView)
    {
        if (imageView != null && requestBuilder != null)
        {
            // Caching, then fit-centre scaling, are applied before Into, which starts the load. A
            // null view or builder skips everything.
            requestBuilder = WithCache(requestBuilder);
            requestBuilder.FitCenter();
            requestBuilder.Into(imageView);
        }
    }

    public static void IntoCircleImageView(this RequestBuilder requestBuilder, AppCompatImageView imageView)
    {
        if (imageView != null && requestBuilder != null)
        {
            requestBuilder = WithCache(requestBuilder);
            requestBuilder.FitCenter();
            // Circle crop is added after fit centre, so the scaled image is then clipped to a
            // circle.
            requestBuilder.CircleCrop();
            requestBuilder.Into(imageView);
        }
    }

    /// <see cref="https://stackoverflow.com/questions/52552880/glide-exception-you-cannot-start-a-load-for-a-destroyed-activity"/>
    private static bool IsValidContext(Android.Content.Context context)
    {
        try
        {
            var isValidContext = false;
            if (context != null)
            {
                // Only an AppCompatActivity can pass; any other context, or null, leaves the
                // result false.
                if (context is AndroidX.AppCompat.App.AppCompatActivity activity)
                {
                    var isFinishing = activity.IsFinishing;
                    var isDestroyed = activity.IsDestroyed;
                    isValidContext = !isFinishing && !isDestroyed;
                }
            }

            return isValidContext;
        }
        catch (System.Exception ex)
        {
            // Any error while reading the activity state is logged and treated as an invalid
            // context.
            MonitoringHelpers.LogError("[FE][GLIDE] " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Request listener that applies a fixed loop count to a GIF once it has loaded.
    /// </summary>
    private class GlideGIFRequestListener : Java.Lang.Object, IRequestListener
    {
        private readonly int? _loopCount;

        public GlideGIFRequestListener(int? loopCount)
        {
            _loopCount = loopCount;
        }

        public bool OnLoadFailed(GlideException exception, Java.Lang.Object model, ITarget target, bool isFirstResource)
        {
            // Returning true tells Glide the failure has been handled, so the target's own failure
            // handling is not invoked.
            return true;
        }

        public bool OnResourceReady(Java.Lang.Object resource, Java.Lang.Object model, ITarget target, Bumptech.Glide.Load.DataSource dataSource, bool isFirstResource)
        {
            var loopCount = _loopCount ?? -1;
            // A null, zero or negative count leaves the GIF's own loop setting untouched; the
            // count is applied only when the loaded resource is a GifDrawable.
            if (loopCount > 0)
            {
                if (resource is GifDrawable gifDrawable)
                {
                    gifDrawable?.SetLoopCount(loopCount);
                }
            }
            // Returning false lets Glide go on to deliver the resource to the target as usual.
            return false;
        }
    }
}
