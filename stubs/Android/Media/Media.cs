// Stand-in for the Android platform (Android.Media, VideoView): players that prepare and play without decoding anything.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Media
{
    public enum MediaError { Unknown = 1, ServerDied = 100, NotValidForProgressivePlayback = 200, Io = -1004, Malformed = -1007, Unsupported = -1010, TimedOut = -110 }
    public enum MediaInfo { Unknown = 1, VideoRenderingStart = 3, RenderingStart = 3, BufferingStart = 701, BufferingEnd = 702 }
    public enum VideoScalingMode { ScaleToFit = 1, ScaleToFitWithCropping = 2 }
    public enum Stream { VoiceCall = 0, System = 1, Ring = 2, Music = 3, Alarm = 4, Notification = 5 }
    public enum AudioContentType { Unknown = 0, Speech = 1, Music = 2, Movie = 3, Sonification = 4 }
    public enum AudioUsageKind { Unknown = 0, Media = 1, VoiceCommunication = 2, Alarm = 4, Notification = 5 }

    /// <summary>
    /// A player of one data source. Preparing succeeds (OnPrepared is posted); Start/Pause/SeekTo keep the state; the
    /// duration is unknown (-1) as for a stream; the position moves on with the clock while playing. Playback ends when the
    /// host calls Device.FinishMedia().
    /// </summary>
    [Register("android/media/MediaPlayer", DoNotGenerateAcw = true)]
    public class MediaPlayer : Java.Lang.Object
    {
        internal static readonly List<WeakReference<MediaPlayer>> Players = new List<WeakReference<MediaPlayer>>();

        IOnPreparedListener _onPrepared;
        IOnCompletionListener _onCompletion;
        /// <summary>
        /// The error and info listeners are stored but never called in this stub, so no error or
        /// info event ever reaches the app, unlike Android.
        /// </summary>
        IOnErrorListener _onError;
        IOnInfoListener _onInfo;
        bool _prepared;
        int _position;
        readonly System.Diagnostics.Stopwatch _playing = new System.Diagnostics.Stopwatch();

        public MediaPlayer()
        {
            lock (Players)
                Players.Add(new WeakReference<MediaPlayer>(this));
        }

        protected MediaPlayer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal string Source { get; private set; }
        public bool IsPlaying { get; private set; }
        public virtual int CurrentPosition => _position + (int)_playing.ElapsedMilliseconds;
        /// <summary>
        /// Fixed at -1 once prepared, as for a live stream, and 0 before; Android gives the media's
        /// length in milliseconds wherever it is known.
        /// </summary>
        public virtual int Duration => _prepared ? -1 : 0;
        /// <summary>
        /// Always 0 here; Android gives the decoded video size once it is known.
        /// </summary>
        public int VideoWidth => 0;
        public int VideoHeight => 0;
        public bool Looping { get; set; }

        public void SetOnPreparedListener(IOnPreparedListener listener) => _onPrepared = listener;
        public void SetOnCompletionListener(IOnCompletionListener listener) => _onCompletion = listener;
        public void SetOnErrorListener(IOnErrorListener listener) => _onError = listener;
        public void SetOnInfoListener(IOnInfoListener listener) => _onInfo = listener;

        public virtual void SetDataSource(string path) => Source = path;
        public virtual void SetDataSource(Context context, Android.Net.Uri uri) => Source = uri?.ToString();
        public virtual void SetDataSource(Context context, Android.Net.Uri uri, IDictionary<string, string> headers) => Source = uri?.ToString();
        /// <summary>
        /// This and the next three setters ignore their arguments in this stub, while Android
        /// applies them to playback.
        /// </summary>
        public void SetAudioStreamType([GeneratedEnum] Stream streamtype) { }
        public void SetAudioAttributes(AudioAttributes attributes) { }
        public void SetVolume(float leftVolume, float rightVolume) { }
        public void SetVideoScalingMode([GeneratedEnum] VideoScalingMode mode) { }

        public virtual void Prepare()
        {
            if (Source == null)
                throw new Java.Lang.IllegalStateException("No data source");
            _prepared = true;
        }

        public virtual void PrepareAsync()
        {
            if (Source == null)
                throw new Java.Lang.IllegalStateException("No data source");
            new Handler(Looper.MainLooper).Post(() =>
            {
                if (Source == null)
                    return;
                _prepared = true;
                _onPrepared?.OnPrepared(this);
            });
        }

        /// <summary>
        /// There is no state check, so Start plays even before preparing; Android's player does not
        /// start from the idle or stopped state.
        /// </summary>
        public virtual void Start() { IsPlaying = true; _playing.Start(); }
        public virtual void Pause() { IsPlaying = false; Hold(); }
        public virtual void Stop() { IsPlaying = false; _prepared = false; Hold(); }
        public virtual void SeekTo(int msec) { _position = Math.Max(0, msec); _playing.Reset(); if (IsPlaying) _playing.Start(); }

        void Hold()
        {
            _position += (int)_playing.ElapsedMilliseconds;
            _playing.Reset();
        }

        public virtual void Reset()
        {
            IsPlaying = false;
            _prepared = false;
            Source = null;
            SeekTo(0);
        }

        public virtual void Release()
        {
            // The player stays usable after Release in this stub, whereas on Android a released
            // player cannot be used again.
            Reset();
            lock (Players)
                Players.RemoveAll(w => !w.TryGetTarget(out var p) || p == this);
        }

        /// <summary>Ends playback as the end of the media does (loops start again).</summary>
        internal void Complete()
        {
            if (!IsPlaying)
                return;
            if (Looping)
            {
                SeekTo(0);
                return;
            }
            IsPlaying = false;
            _onCompletion?.OnCompletion(this);
        }

        [Register("android/media/MediaPlayer$OnPreparedListener", "", "Android.Media.MediaPlayer/IOnPreparedListenerInvoker")]
        public interface IOnPreparedListener : IJavaObject
        {
            void OnPrepared(MediaPlayer mp);
        }

        [Register("android/media/MediaPlayer$OnCompletionListener", "", "Android.Media.MediaPlayer/IOnCompletionListenerInvoker")]
        public interface IOnCompletionListener : IJavaObject
        {
            void OnCompletion(MediaPlayer mp);
        }

        [Register("android/media/MediaPlayer$OnErrorListener", "", "Android.Media.MediaPlayer/IOnErrorListenerInvoker")]
        public interface IOnErrorListener : IJavaObject
        {
            bool OnError(MediaPlayer mp, [GeneratedEnum] MediaError what, int extra);
        }

        [Register("android/media/MediaPlayer$OnInfoListener", "", "Android.Media.MediaPlayer/IOnInfoListenerInvoker")]
        public interface IOnInfoListener : IJavaObject
        {
            bool OnInfo(MediaPlayer mp, [GeneratedEnum] MediaInfo what, int extra);
        }
    }

    [Register("android/media/AudioAttributes", DoNotGenerateAcw = true)]
    public sealed class AudioAttributes : Java.Lang.Object
    {
        AudioAttributes() { }

        [Register("android/media/AudioAttributes$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            /// <summary>
            /// Both setters ignore their argument, and Build gives an empty object.
            /// </summary>
            public Builder SetContentType([GeneratedEnum] AudioContentType contentType) => this;
            public Builder SetUsage([GeneratedEnum] AudioUsageKind usage) => this;
            public AudioAttributes Build() => new AudioAttributes();
        }
    }

    [Register("android/media/AudioManager", DoNotGenerateAcw = true)]
    public class AudioManager : Java.Lang.Object
    {
        /// <summary>
        /// Fixed, so the ringer is never silent or on vibrate here.
        /// </summary>
        public RingerMode RingerMode => RingerMode.Normal;
    }

    public enum RingerMode { Silent = 0, Vibrate = 1, Normal = 2 }
}

namespace Android.Views
{
    [Register("android/view/SurfaceHolder", "", "Android.Views.ISurfaceHolderInvoker")]
    public interface ISurfaceHolder : IJavaObject { }

    [Register("android/view/SurfaceView", DoNotGenerateAcw = true)]
    public class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context) { }
        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SurfaceView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected SurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool ZOrderOnTop { get; private set; }
        public void SetZOrderOnTop(bool onTop) => ZOrderOnTop = onTop;
    }
}

namespace Android.Widget
{
    using Android.Media;

    /// <summary>A video surface playing through a stand-in MediaPlayer (see MediaPlayer).</summary>
    [Register("android/widget/VideoView", DoNotGenerateAcw = true)]
    public class VideoView : SurfaceView, MediaController.IMediaPlayerControl
    {
        readonly MediaPlayer _player = new MediaPlayer();

        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public VideoView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected VideoView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.Net.Uri VideoUri { get; private set; }
        public MediaController MediaController { get; private set; }
        public bool IsPlaying => _player.IsPlaying;
        public int CurrentPosition => _player.CurrentPosition;
        public int Duration => _player.Duration;
        /// <summary>
        /// Fixed values: the media is fully buffered, always pausable and seekable, and has audio
        /// session 0, whatever the source.
        /// </summary>
        public int BufferPercentage => 100;
        public bool CanPause() => true;
        public bool CanSeekBackward() => true;
        public bool CanSeekForward() => true;
        public int AudioSessionId => 0;

        public void SetVideoURI(Android.Net.Uri uri) => SetVideoURI(uri, null);

        public void SetVideoURI(Android.Net.Uri uri, IDictionary<string, string> headers)
        {
            VideoUri = uri;
            _player.Reset();
            if (uri == null)
                return;
            _player.SetDataSource(Context, uri);
            _player.PrepareAsync();
        }

        public void SetMediaController(MediaController controller) => MediaController = controller;
        public void SetOnPreparedListener(MediaPlayer.IOnPreparedListener l) => _player.SetOnPreparedListener(l);
        public void SetOnCompletionListener(MediaPlayer.IOnCompletionListener l) => _player.SetOnCompletionListener(l);
        public void SetOnErrorListener(MediaPlayer.IOnErrorListener l) => _player.SetOnErrorListener(l);
        public void SetOnInfoListener(MediaPlayer.IOnInfoListener l) => _player.SetOnInfoListener(l);
        public virtual void Start() => _player.Start();
        public virtual void Pause() => _player.Pause();
        public virtual void Resume() => SetVideoURI(VideoUri);
        public virtual void SeekTo(int msec) => _player.SeekTo(msec);
    }

    [Register("android/widget/MediaController", DoNotGenerateAcw = true)]
    public class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }
        public MediaController(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MediaController(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool IsShowing { get; private set; }
        public void Show() => IsShowing = true;
        /// <summary>
        /// The timeout is ignored, IsShowing stays true until Hide, and no control bar is drawn;
        /// Android shows the bar and hides it after the timeout, or keeps it shown for 0.
        /// </summary>
        public void Show(int timeout) => IsShowing = true;
        public void Hide() => IsShowing = false;

        [Register("android/widget/MediaController$MediaPlayerControl", "", "Android.Widget.MediaController/IMediaPlayerControlInvoker")]
        public interface IMediaPlayerControl : IJavaObject
        {
            int BufferPercentage { get; }
            int CurrentPosition { get; }
            int Duration { get; }
            bool IsPlaying { get; }
            int AudioSessionId { get; }
            bool CanPause();
            bool CanSeekBackward();
            bool CanSeekForward();
            void Pause();
            void SeekTo(int pos);
            void Start();
        }
    }
}
