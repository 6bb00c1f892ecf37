/*
 * Tracking callbacks for an audio player's play, pause, progress and finish events, plus a
 * read-write mute flag.
 */
using BelteZo.Base.Services.Monitoring;

namespace BelteZo.Core.Helpers
{
    public interface IAudioEventTrackingManager
    {
        bool IsMute { get; set; }

        void OnPlayAudio();

        void OnPauseAudio(int currentAudioPosition, int totalAudioDuration);

        void OnProgressAudio(int watchedDurationInSeconds);

        void OnFinishAudio();
    }
}
