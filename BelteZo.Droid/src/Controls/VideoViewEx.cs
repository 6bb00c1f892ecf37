/*
 * Extends VideoView so that starting, pausing and resuming playback are reported to one
 * IVideoViewExListener. The same listener is also registered for the player's prepared,
 * completion, error and info callbacks. It can also create, remove and hide a platform
 * MediaController on request.
 */
using Android.Content;
using Android.Media;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
    public class VideoViewEx : VideoView
    {
        private IVideoViewExListener _listener;
        private Context _context;
        private MediaController _mediaController;

        #region Ctor

        public VideoViewEx(Context context) : base(context)
        {
            _context = context;
            // Below API 29 the video surface is placed on top of the window's other surfaces.
            if (!SdkVersionHelpers.RunningAboveApi29())
            {
                SetZOrderOnTop(true);
            }
        }

        public VideoViewEx(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
            if (!SdkVersionHelpers.RunningAboveApi29())
            {
                SetZOrderOnTop(true);
            }
        }

        public VideoViewEx(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            _context = context;
            if (!SdkVersionHelpers.RunningAboveApi29())
            {
                SetZOrderOnTop(true);
            }
        }

        #endregion

        /// <summary>
        /// One object fills all four media-player listener roles, and passing null clears every
        /// role at once.
        /// </summary>
        public void SetListener(IVideoViewExListener listener)
        {
            _listener = listener;
            SetOnPreparedListener(_listener);
            SetOnCompletionListener(_listener);
            SetOnErrorListener(_listener);
            SetOnInfoListener(_listener);
        }
        
        #region Controls

        public override void Start()
        {
            // The base call runs first, so the listener is told only after playback has changed.
            base.Start();
            _listener?.OnPlayVideo();
        }

        public override void Pause()
        {
            base.Pause();
            _listener?.OnPauseVideo();
        }

        public override void Resume()
        {
            base.Resume();
            _listener?.OnResumeVideo();
        }

        #endregion

        public void SetMediaController()
        {
            // At most one controller is created, and repeated calls reuse it.
            if (_mediaController == null)
            {
                _mediaController = new MediaController(_context);
                SetMediaController(_mediaController);
            }
        }

        public void UnsetMediaController()
        {
            if (_mediaController != null)
            {
                // The controller is detached from the view before it is disposed and the field is
                // cleared, so a later SetMediaController call creates a new one.
                SetMediaController(null);
                _mediaController.Dispose();
                _mediaController = null;
            }
        }

        public void HideMediaController()
        {
            _mediaController?.Hide();
        }
    }
}
