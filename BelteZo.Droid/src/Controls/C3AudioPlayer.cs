/*
 * Streams audio from a URL through MediaPlayerEx, a MediaPlayer subclass, and reports play, pause,
 * progress, finish and mute changes to an IAudioEventTrackingManager. C3AudioPlayer registers
 * itself as the player's listener. PlayAudioFromUrl or Replay resets the player and prepares it
 * asynchronously, OnPrepared starts it, and MediaPlayerEx.Start calls back OnPlayAudio or
 * OnResumeAudio, which start the progress timer. The player is created only in the constructor;
 * after Stop or Dispose releases it the field is null, and both play methods return early.
 */
using System;
using Android.Media;
using Android.Runtime;
using Java.Lang;
using BelteZo.Core.Helpers;
using AndroidAudioManager = Android.Media.AudioManager;

namespace BelteZo.Droid.Controls
{
	public class C3AudioPlayer : Java.Lang.Object, IMediaPlayerExListener
    {
        private string _audioUrl;
        private C3Timer _audioProgressTimer;
        private IAudioEventTrackingManager _listener;
        private MediaPlayerEx _mediaPlayerEx;

        /// <summary>
        /// Both properties fall back to 0 once the player has been released and nulled; positions
        /// are in milliseconds.
        /// </summary>
        public int CurrentAudioPosition => _mediaPlayerEx?.CurrentPosition ?? 0;
        public int CurrentAudioTotalDuration => _mediaPlayerEx?.Duration ?? 0;

        public C3AudioPlayer()
        {
            Initialize();
        }

        public void OnPlayAudio()
        {
            ProgressAudio();
            _listener?.OnPlayAudio();
        }

        public void OnPauseAudio()
        {
            _listener?.OnPauseAudio(CurrentAudioPosition, CurrentAudioTotalDuration);
        }

        public void OnResumeAudio()
        {
            ProgressAudio();
            _listener?.OnPlayAudio();
        }

        public void OnPrepared(MediaPlayer mp)
        {
            _mediaPlayerEx?.Start();
        }

        /// <summary>
        /// The listener hears about the finish first. The player is then stopped and detached from
        /// this object, so playing again needs PlayAudioFromUrl or Replay to reset and prepare it.
        /// </summary>
        public void OnCompletion(MediaPlayer mp)
        {
            _listener?.OnFinishAudio();
            _mediaPlayerEx?.SeekTo(1);
            StopMediaPlayerAndAudioProgressTimer();
        }

        /// <summary>
        /// Returning false leaves the error unhandled, and in that case MediaPlayer goes on to call
        /// OnCompletion.
        /// </summary>
        public bool OnError(MediaPlayer mp, [GeneratedEnum] MediaError what, int extra)
        {
            return false;
        }

        public bool OnInfo(MediaPlayer mp, [GeneratedEnum] MediaInfo what, int extra)
        {
            return false;
        }

        public void Mute()
        {
            _mediaPlayerEx?.SetVolume(0f, 0f);
            UpdateListenerMuteStatus(true);
        }

        public void Unmute()
        {
            _mediaPlayerEx?.SetVolume(1f, 1f);
            UpdateListenerMuteStatus(false);
        }

        public void Pause()
        {
            _mediaPlayerEx?.Pause();
        }

        /// <summary>
        /// Releases the native player and drops the reference; nothing recreates it, so this
        /// instance cannot play again afterwards.
        /// </summary>
        public void Stop()
        {
            StopMediaPlayerAndAudioProgressTimer();
            _mediaPlayerEx?.Release();
            _mediaPlayerEx = null;
        }

        public void SetListener(IAudioEventTrackingManager listener)
        {
            _listener = listener;
        }

        public void PlayAudioFromUrl(string audioUrl)
        {
            if (_mediaPlayerEx == null || string.IsNullOrWhiteSpace(audioUrl))
            {
                return;
            }
            
            _audioUrl = audioUrl;
            // Reset returns the player to its idle state, the only state in which MediaPlayer
            // accepts a new data source.
            _mediaPlayerEx.Reset();
            PrepareMediaPlayer();
            // Any timer left from earlier playback is discarded; a new one starts when the
            // prepared player begins and OnPlayAudio fires.
            StopAudioProgressTimer();
        }

        public void Replay()
        {
            if (_mediaPlayerEx == null || string.IsNullOrWhiteSpace(_audioUrl))
            {
                return;
            }

            _mediaPlayerEx?.Reset();
            PrepareMediaPlayer();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _listener = null;
                _audioUrl = null;
                Stop();
            }

            base.Dispose(disposing);
        }

        private void Initialize()
        {
            _mediaPlayerEx = new MediaPlayerEx();
        }

        private void PrepareMediaPlayer()
        {
            _mediaPlayerEx?.SetListener(this);
            _mediaPlayerEx?.SetDataSource(_audioUrl);
            _mediaPlayerEx?.PrepareAsync();
        }

        private void StopMediaPlayerAndAudioProgressTimer()
        {
            StopAudioProgressTimer();
            _mediaPlayerEx?.Stop();
            _mediaPlayerEx?.SetListener(null);
        }

        private void ProgressAudio()
        {
            // The timer is created lazily and kept across pause and resume; StopAudioProgressTimer
            // nulls it, so the next playback builds a fresh one.
            if (_audioProgressTimer == null)
            {
                _audioProgressTimer = new C3Timer(() => { UpdateProgress(); }, 1000, true);
            }

            _audioProgressTimer.Start();
        }

        private void StopAudioProgressTimer()
        {
            if (_audioProgressTimer != null)
            {
                _audioProgressTimer.Stop();
                _audioProgressTimer = null;
            }
        }

        private void UpdateListenerMuteStatus(bool isMute)
        {
            if (_listener != null)
            {
                _listener.IsMute = isMute;
            }
        }

        private void UpdateProgress()
        {
            var currentPosition = 0;
            try
            {
                currentPosition = CurrentAudioPosition;
            }
            catch
            {
                currentPosition = 0;
            }

            // Milliseconds become whole seconds by integer division, so 2999 ms reports 2.
            _listener?.OnProgressAudio(currentPosition / 1000);
        }
    }

    public class MediaPlayerEx : MediaPlayer
    {
        private IMediaPlayerExListener _listener;

        public MediaPlayerEx()
        {
            
        }

        public void SetListener(IMediaPlayerExListener listener)
        {
            _listener = listener;

            // The same object receives prepared, completion and error events; passing null, as
            // StopMediaPlayerAndAudioProgressTimer does, clears all three.
            SetOnPreparedListener(listener);
            SetOnCompletionListener(listener);
            SetOnErrorListener(_listener);
        }

        public override void Start()
        {
            base.Start();

            // When the audio starts the first time at the first call to Start
            if (CurrentPosition <= 0)
            {
                _listener?.OnPlayAudio();
                return;
            }

            // This Start will resume from the Pause() call
            _listener?.OnResumeAudio();
        }

        /// <summary>
        /// The listener is notified after the base pause, so OnPauseAudio reads the position where
        /// playback stopped.
        /// </summary>
        public override void Pause()
        {
            base.Pause();
            _listener?.OnPauseAudio();
        }
    }
}
