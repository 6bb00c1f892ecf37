// Stand-in for the Glide image loading library (Bumptech.Glide.*): app resources are loaded into the view; nothing else can be decoded here, so other loads fail.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;

namespace Bumptech.Glide
{
    [Register("com/bumptech/glide/Glide", DoNotGenerateAcw = true)]
    public class Glide : Java.Lang.Object
    {
        public static RequestManager With(Context context) => new RequestManager(context);
    }

    [Register("com/bumptech/glide/RequestManager", DoNotGenerateAcw = true)]
    public class RequestManager : Java.Lang.Object
    {
        readonly Context _context;

        internal RequestManager(Context context) { _context = context; }

        public RequestBuilder AsBitmap() => new RequestBuilder(_context, null);
        public RequestBuilder Load(int resourceId) => new RequestBuilder(_context, new Java.Lang.Integer(resourceId));
        public RequestBuilder Load(string url) => new RequestBuilder(_context, new Java.Lang.String(url));
    }

    /// <summary>
    /// One load: its model (a resource id, a URL or bytes), options and listeners. Into() loads a resource id's
    /// drawable from the app's resources into the view and tells the listeners it is ready; any other model
    /// cannot be decoded here and the listeners hear that the load failed.
    /// </summary>
    [Register("com/bumptech/glide/RequestBuilder", DoNotGenerateAcw = true)]
    public class RequestBuilder : Java.Lang.Object
    {
        readonly Context _context;
        readonly List<IRequestListener> _listeners = new List<IRequestListener>();
        Java.Lang.Object _model;

        internal RequestBuilder(Context context, Java.Lang.Object model)
        {
            _context = context;
            _model = model;
        }

        internal DiskCacheStrategy DiskCacheStrategy { get; private set; } = DiskCacheStrategy.Automatic;
        internal bool SkipsMemoryCache { get; private set; }
        internal (int Width, int Height) Size { get; private set; } = (-1, -1);

        public RequestBuilder Load(byte[] model)
        {
            _model = model == null ? null : new Java.Lang.String(Convert.ToBase64String(model));
            return this;
        }

        public RequestBuilder AddListener(IRequestListener listener)
        {
            if (listener != null)
                _listeners.Add(listener);
            return this;
        }

        public RequestBuilder SetDiskCacheStrategy(DiskCacheStrategy strategy) { DiskCacheStrategy = strategy; return this; }
        public RequestBuilder SkipMemoryCache(bool skip) { SkipsMemoryCache = skip; return this; }
        public RequestBuilder Override(int width, int height) { Size = (width, height); return this; }
        public RequestBuilder CircleCrop() => this;
        public RequestBuilder FitCenter() => this;

        public ITarget Into(ImageView view)
        {
            var target = new ImageViewTarget(view, _model);
            Drawable drawable = null;
            Exception cause = null;
            if (_model is Java.Lang.Integer resourceId)
            {
                try { drawable = _context.Resources.GetDrawable(resourceId.IntValue(), _context.Theme); }
                catch (Exception e) { cause = e; }
            }
            if (drawable == null)
            {
                var error = new GlideException("Failed to load resource " + _model + (cause == null ? ": no decoder for it on this device" : ": " + cause.Message));
                if (!_listeners.Any(l => l.OnLoadFailed(error, _model, target, true)))
                    view.SetImageDrawable(null);
                return target;
            }
            if (!_listeners.Any(l => l.OnResourceReady(drawable, _model, target, DataSource.Local, true)))
                view.SetImageDrawable(drawable);
            return target;
        }
    }
}

namespace Bumptech.Glide.Load
{
    [Register("com/bumptech/glide/load/DataSource", DoNotGenerateAcw = true)]
    public sealed class DataSource : Java.Lang.Object
    {
        public static readonly DataSource Local = new DataSource();

        DataSource() { }
    }
}

namespace Bumptech.Glide.Load.Engine
{
    [Register("com/bumptech/glide/load/engine/DiskCacheStrategy", DoNotGenerateAcw = true)]
    public sealed class DiskCacheStrategy : Java.Lang.Object
    {
        public static readonly DiskCacheStrategy Automatic = new DiskCacheStrategy();

        DiskCacheStrategy() { }
    }

    [Register("com/bumptech/glide/load/engine/GlideException", DoNotGenerateAcw = true)]
    public sealed class GlideException : Java.Lang.Exception
    {
        internal GlideException(string message) : base(message) { }
    }
}

namespace Bumptech.Glide.Load.Resource.Gif
{
    [Register("com/bumptech/glide/load/resource/gif/GifDrawable", DoNotGenerateAcw = true)]
    public sealed class GifDrawable : Drawable, IAnimatable
    {
        readonly List<AndroidX.VectorDrawable.Graphics.Drawable.Animatable2CompatAnimationCallback> _callbacks = new List<AndroidX.VectorDrawable.Graphics.Drawable.Animatable2CompatAnimationCallback>();

        GifDrawable() { }

        internal int LoopCount { get; private set; }
        public bool IsRunning { get; private set; }

        public void SetLoopCount(int loopCount) => LoopCount = loopCount;
        public void RegisterAnimationCallback(AndroidX.VectorDrawable.Graphics.Drawable.Animatable2CompatAnimationCallback animationCallback) => _callbacks.Add(animationCallback);
        public void Start() => IsRunning = true;
        public void Stop() => IsRunning = false;
        public override void Draw(Android.Graphics.Canvas canvas) { }
    }
}

namespace Bumptech.Glide.Request
{
    [Register("com/bumptech/glide/request/RequestListener", "", "Bumptech.Glide.Request.IRequestListenerInvoker")]
    public interface IRequestListener : IJavaObject
    {
        bool OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3);
        bool OnResourceReady(Java.Lang.Object p0, Java.Lang.Object p1, ITarget p2, DataSource p3, bool p4);
    }
}

namespace Bumptech.Glide.Request.Target
{
    [Register("com/bumptech/glide/request/target/Target", "", "Bumptech.Glide.Request.Target.ITargetInvoker")]
    public interface ITarget : IJavaObject
    {
    }

    /// <summary>The view a load went into, with the source it was given.</summary>
    [Register("com/bumptech/glide/request/target/ImageViewTarget", DoNotGenerateAcw = true)]
    public sealed class ImageViewTarget : Java.Lang.Object, ITarget
    {
        internal ImageViewTarget(ImageView view, Java.Lang.Object model)
        {
            View = view;
            Model = model;
        }

        public ImageView View { get; }
        internal Java.Lang.Object Model { get; }
    }
}
