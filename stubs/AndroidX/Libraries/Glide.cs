// Stand-in for the Glide image loading library (Bumptech.Glide.*): app resources are loaded into the view, GIFs are fetched over HTTP and play on the UI thread's clock; nothing else can be decoded here, so other loads fail.
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Load.Resource.Gif;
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
    /// drawable from the app's resources into the view and tells the listeners it is ready; an http(s) URL is fetched
    /// off the UI thread and, when its bytes are a GIF, its GifDrawable goes into the view the same way on the UI thread
    /// (not when the activity was destroyed meanwhile); any other model cannot be decoded here and the listeners hear
    /// that the load failed.
    /// </summary>
    [Register("com/bumptech/glide/RequestBuilder", DoNotGenerateAcw = true)]
    public class RequestBuilder : Java.Lang.Object
    {
        static readonly HttpClient _http = new HttpClient();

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
            if (_model is Java.Lang.String url && Uri.TryCreate(url.ToString(), UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Android.Host.Device.BeginWork();
                _http.GetByteArrayAsync(uri).ContinueWith(t => new Handler(Looper.MainLooper).Post(() =>
                {
                    try
                    {
                        if (!(_context is Activity activity && activity.IsDestroyed))
                            Deliver(view, target, t.IsFaulted ? null : GifDrawable.Decode(t.Result), t.Exception?.GetBaseException());
                    }
                    finally
                    {
                        Android.Host.Device.EndWork();
                    }
                }));
                return target;
            }
            Drawable drawable = null;
            Exception cause = null;
            if (_model is Java.Lang.Integer resourceId)
            {
                try { drawable = _context.Resources.GetDrawable(resourceId.IntValue(), _context.Theme); }
                catch (Exception e) { cause = e; }
            }
            Deliver(view, target, drawable, cause);
            return target;
        }

        void Deliver(ImageView view, ImageViewTarget target, Drawable drawable, Exception cause)
        {
            if (drawable == null)
            {
                var error = new GlideException("Failed to load resource " + _model + (cause == null ? ": no decoder for it on this device" : ": " + cause.Message));
                if (!_listeners.Any(l => l.OnLoadFailed(error, _model, target, true)))
                    view.SetImageDrawable(null);
                return;
            }
            if (!_listeners.Any(l => l.OnResourceReady(drawable, _model, target, DataSource.Local, true)))
                view.SetImageDrawable(drawable);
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
    /// <summary>
    /// A GIF's frames, not drawn: Start() steps through the frame delays on the UI thread's clock for the loop count
    /// (SetLoopCount's, else the GIF's own: once without a NETSCAPE2.0 loop extension, forever for its 0, else its
    /// count + 1), then tells the registered callbacks the animation ended; Stop() holds it at its frame.
    /// </summary>
    [Register("com/bumptech/glide/load/resource/gif/GifDrawable", DoNotGenerateAcw = true)]
    public sealed class GifDrawable : Drawable, IAnimatable
    {
        readonly List<AndroidX.VectorDrawable.Graphics.Drawable.Animatable2CompatAnimationCallback> _callbacks = new List<AndroidX.VectorDrawable.Graphics.Drawable.Animatable2CompatAnimationCallback>();
        readonly Handler _clock = new Handler(Looper.MainLooper);
        readonly List<int> _delays;
        readonly int _plays;
        readonly Action _next;
        int _frame, _loops;

        GifDrawable(List<int> delays, int plays)
        {
            _delays = delays;
            _plays = plays;
            _next = Next;
        }

        internal int LoopCount { get; private set; }
        public bool IsRunning { get; private set; }

        public void SetLoopCount(int loopCount) => LoopCount = loopCount;
        public void RegisterAnimationCallback(AndroidX.VectorDrawable.Graphics.Drawable.Animatable2CompatAnimationCallback animationCallback) => _callbacks.Add(animationCallback);
        public override void Draw(Android.Graphics.Canvas canvas) { }

        public void Start()
        {
            if (IsRunning)
                return;
            IsRunning = true;
            _loops = 0;
            _clock.PostDelayed(_next, _delays[_frame]);
        }

        public void Stop()
        {
            IsRunning = false;
            _clock.RemoveCallbacks(_next);
        }

        void Next()
        {
            if (++_frame == _delays.Count)
            {
                _frame = 0;
                var plays = LoopCount == 0 ? _plays : LoopCount;
                if (++_loops == plays)
                {
                    IsRunning = false;
                    foreach (var callback in _callbacks.ToList())
                        callback.OnAnimationEnd(this);
                    return;
                }
            }
            _clock.PostDelayed(_next, _delays[_frame]);
        }

        /// <summary>The GIF the bytes hold (its frame delays and loop count), or null when they are no whole GIF with a frame.</summary>
        internal static GifDrawable Decode(byte[] gif)
        {
            try { return Frames(gif); }
            catch (Exception) { return null; }
        }

        static GifDrawable Frames(byte[] gif)
        {
            if (System.Text.Encoding.ASCII.GetString(gif, 0, 6) is not ("GIF87a" or "GIF89a"))
                return null;
            var delays = new List<int>();
            var plays = 1;
            var delay = 0;
            var at = 13 + ((gif[10] & 0x80) != 0 ? 3 << ((gif[10] & 7) + 1) : 0);
            // The data sub-blocks from at: their end.
            int Skip(int i)
            {
                while (gif[i] != 0)
                    i += gif[i] + 1;
                return i + 1;
            }
            while (at < gif.Length && gif[at] != 0x3B)
            {
                if (gif[at] == 0x21 && gif[at + 1] == 0xF9)
                    delay = (gif[at + 4] | gif[at + 5] << 8) * 10;
                else if (gif[at] == 0x21 && gif[at + 1] == 0xFF && System.Text.Encoding.ASCII.GetString(gif, at + 3, 11) == "NETSCAPE2.0")
                {
                    var count = gif[at + 16] | gif[at + 17] << 8;
                    plays = count == 0 ? 0 : count + 1;
                }
                if (gif[at] == 0x21)
                {
                    at = Skip(at + 2);
                    continue;
                }
                if (gif[at] != 0x2C)
                    return null;
                var packed = gif[at + 9];
                at = Skip(at + 10 + ((packed & 0x80) != 0 ? 3 << ((packed & 7) + 1) : 0) + 1);
                // As Glide: a frame without a delay of at least 20 ms shows for 100 ms.
                delays.Add(delay < 20 ? 100 : delay);
                delay = 0;
            }
            return delays.Count == 0 ? null : new GifDrawable(delays, plays);
        }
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
