// Stand-in for the ExoPlayer library (Google.Android.ExoPlayer2.*): there is no video decoder here, so preparing a media item ends in a player error.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Google.Android.ExoPlayer2.Source;
using Google.Android.ExoPlayer2.Upstream;

namespace Google.Android.ExoPlayer2
{
    public enum PlaybackState
    {
        Idle = 1,
        Buffering = 2,
        Ready = 3,
        Ended = 4
    }

    public enum TimelineChangeReason { PlaylistChanged = 0, SourceUpdate = 1 }
    public enum MediaItemTransitionReason { Repeat = 0, Auto = 1, Seek = 2, PlaylistChanged = 3 }
    public enum PlayWhenReadyChangeReason { UserRequest = 1, AudioFocusLoss = 2, AudioBecomingNoisy = 3, Remote = 4, EndOfMediaItem = 5 }
    public enum PlaybackSuppressionReason { None = 0, TransientAudioFocusLoss = 1 }
    public enum DiscontinuityReason { AutoTransition = 0, Seek = 1, SeekAdjustment = 2, Skip = 3, Remove = 4, Internal = 5 }
    public enum RepeatMode { Off = 0, One = 1, All = 2 }

    [Register("com/google/android/exoplayer2/Player", "", "Google.Android.ExoPlayer2.IPlayerInvoker")]
    public interface IPlayer : IJavaObject
    {
    }

    [Register("com/google/android/exoplayer2/Player$EventListener", "", "Google.Android.ExoPlayer2.IPlayerEventListenerInvoker")]
    public interface IPlayerEventListener : IJavaObject
    {
        void OnPlaybackStateChanged([GeneratedEnum] PlaybackState state);
        void OnIsPlayingChanged(bool isPlaying);
        void OnPlayerError(ExoPlaybackException error);
    }

    [Register("com/google/android/exoplayer2/Player$Events", DoNotGenerateAcw = true)]
    public sealed class PlayerEvents : Java.Lang.Object
    {
    }

    [Register("com/google/android/exoplayer2/Timeline", DoNotGenerateAcw = true)]
    public abstract class Timeline : Java.Lang.Object
    {
    }

    [Register("com/google/android/exoplayer2/PlaybackParameters", DoNotGenerateAcw = true)]
    public sealed class PlaybackParameters : Java.Lang.Object
    {
    }

    [Register("com/google/android/exoplayer2/ExoPlaybackException", DoNotGenerateAcw = true)]
    public sealed class ExoPlaybackException : Java.Lang.Exception
    {
        internal ExoPlaybackException(string message) : base(message) { }
    }

    [Register("com/google/android/exoplayer2/MediaItem", DoNotGenerateAcw = true)]
    public sealed class MediaItem : Java.Lang.Object
    {
        MediaItem(string uri) { Uri = uri; }

        internal string Uri { get; }

        public static MediaItem FromUri(string uri) => new MediaItem(uri);
    }

    /// <summary>
    /// A player with no decoder: Prepare goes to buffering, then reports that the media cannot be played
    /// and goes back to idle, each step told to the listeners on the main looper.
    /// </summary>
    [Register("com/google/android/exoplayer2/SimpleExoPlayer", DoNotGenerateAcw = true)]
    public sealed class SimpleExoPlayer : Java.Lang.Object, IPlayer
    {
        readonly List<IPlayerEventListener> _listeners = new List<IPlayerEventListener>();
        IMediaSource _mediaSource;
        bool _released;

        SimpleExoPlayer() { }

        public bool PlayWhenReady { get; set; }
        /// <summary>
        /// The position is fixed at 0 in this stub, while the real player reports the current
        /// playback position.
        /// </summary>
        public long CurrentPosition => 0;
        /// <summary>
        /// The duration is fixed at 0 in this stub, while the real player returns C.TIME_UNSET
        /// while the duration is unknown.
        /// </summary>
        public long Duration => 0;

        public void AddListener(IPlayerEventListener listener) => _listeners.Add(listener);
        public void RemoveListener(IPlayerEventListener listener) => _listeners.Remove(listener);
        /// <summary>
        /// The start position is ignored in this stub, so no seek is applied.
        /// </summary>
        public void SetMediaSource(IMediaSource mediaSource, long startPositionMs) => _mediaSource = mediaSource;
        public void Pause() => PlayWhenReady = false;
        /// <summary>
        /// Release only sets the flag that makes Tell drop later callbacks, and listeners stay
        /// registered.
        /// </summary>
        public void Release() => _released = true;

        /// <summary>
        /// In this stub every prepare fails: it posts Buffering, then a player error naming the
        /// item's URI, then Idle. The real player loads and decodes the media instead.
        /// </summary>
        public void Prepare()
        {
            var source = _mediaSource;
            var handler = new Handler(Looper.MainLooper);
            handler.Post(() => Tell(l => l.OnPlaybackStateChanged(PlaybackState.Buffering)));
            handler.Post(() =>
            {
                var error = new ExoPlaybackException("Source error: no video decoder on this device for " + (source as ProgressiveMediaSource)?.MediaItem?.Uri);
                Tell(l => l.OnPlayerError(error));
                Tell(l => l.OnPlaybackStateChanged(PlaybackState.Idle));
            });
        }

        void Tell(Action<IPlayerEventListener> call)
        {
            if (_released)
                return;
            foreach (var listener in _listeners.ToList())
                call(listener);
        }

        [Register("com/google/android/exoplayer2/SimpleExoPlayer$Builder", DoNotGenerateAcw = true)]
        public sealed class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }

            /// <summary>
            /// The bandwidth meter is ignored in this stub.
            /// </summary>
            public Builder SetBandwidthMeter(DefaultBandwidthMeter bandwidthMeter) => this;
            public SimpleExoPlayer Build() => new SimpleExoPlayer();
        }
    }
}

namespace Google.Android.ExoPlayer2.Metadata
{
    [Register("com/google/android/exoplayer2/metadata/Metadata", DoNotGenerateAcw = true)]
    public sealed class Metadata : Java.Lang.Object
    {
    }
}

namespace Google.Android.ExoPlayer2.TrackSelection
{
    [Register("com/google/android/exoplayer2/trackselection/TrackSelectionArray", DoNotGenerateAcw = true)]
    public sealed class TrackSelectionArray : Java.Lang.Object
    {
    }
}

namespace Google.Android.ExoPlayer2.Source
{
    [Register("com/google/android/exoplayer2/source/MediaSource", "", "Google.Android.ExoPlayer2.Source.IMediaSourceInvoker")]
    public interface IMediaSource : IJavaObject
    {
    }

    [Register("com/google/android/exoplayer2/source/TrackGroupArray", DoNotGenerateAcw = true)]
    public sealed class TrackGroupArray : Java.Lang.Object
    {
    }

    [Register("com/google/android/exoplayer2/source/ProgressiveMediaSource", DoNotGenerateAcw = true)]
    public sealed class ProgressiveMediaSource : Java.Lang.Object, IMediaSource
    {
        ProgressiveMediaSource(MediaItem mediaItem) { MediaItem = mediaItem; }

        internal MediaItem MediaItem { get; }

        [Register("com/google/android/exoplayer2/source/ProgressiveMediaSource$Factory", DoNotGenerateAcw = true)]
        public sealed class Factory : Java.Lang.Object
        {
            public Factory(IDataSourceFactory dataSourceFactory) { }

            public ProgressiveMediaSource CreateMediaSource(MediaItem mediaItem) => new ProgressiveMediaSource(mediaItem);
        }
    }
}

namespace Google.Android.ExoPlayer2.Upstream
{
    [Register("com/google/android/exoplayer2/upstream/DataSource$Factory", "", "Google.Android.ExoPlayer2.Upstream.IDataSourceFactoryInvoker")]
    public interface IDataSourceFactory : IJavaObject
    {
    }

    [Register("com/google/android/exoplayer2/upstream/TransferListener", "", "Google.Android.ExoPlayer2.Upstream.ITransferListenerInvoker")]
    public interface ITransferListener : IJavaObject
    {
    }

    [Register("com/google/android/exoplayer2/upstream/DefaultBandwidthMeter", DoNotGenerateAcw = true)]
    public sealed class DefaultBandwidthMeter : Java.Lang.Object, ITransferListener
    {
        DefaultBandwidthMeter() { }

        [Register("com/google/android/exoplayer2/upstream/DefaultBandwidthMeter$Builder", DoNotGenerateAcw = true)]
        public sealed class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }

            public DefaultBandwidthMeter Build() => new DefaultBandwidthMeter();
        }
    }

    [Register("com/google/android/exoplayer2/upstream/DefaultDataSourceFactory", DoNotGenerateAcw = true)]
    public sealed class DefaultDataSourceFactory : Java.Lang.Object, IDataSourceFactory
    {
        public DefaultDataSourceFactory(Context context, ITransferListener listener, IDataSourceFactory baseDataSourceFactory) { }
    }

    [Register("com/google/android/exoplayer2/upstream/DefaultHttpDataSource", DoNotGenerateAcw = true)]
    public sealed class DefaultHttpDataSource : Java.Lang.Object
    {
        [Register("com/google/android/exoplayer2/upstream/DefaultHttpDataSource$Factory", DoNotGenerateAcw = true)]
        public sealed class Factory : Java.Lang.Object, IDataSourceFactory
        {
            public Factory SetUserAgent(string userAgent) => this;
            public Factory SetTransferListener(ITransferListener transferListener) => this;
        }
    }
}

namespace Google.Android.ExoPlayer2.UI
{
    [Register("com/google/android/exoplayer2/ui/PlayerView", DoNotGenerateAcw = true)]
    public class PlayerView : FrameLayout
    {
        public PlayerView(Context context) : base(context) { }
        public PlayerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Setting the player here only stores it, while the real PlayerView binds its video
        /// surface and controls to the player.
        /// </summary>
        public IPlayer Player { get; set; }
        public bool ControllerHideOnTouch { get; set; } = true;
        public int ControllerShowTimeoutMs { get; set; } = 5000;
        public bool ControllerAutoShow { get; set; } = true;
        public bool UseController { get; set; } = true;
    }
}
