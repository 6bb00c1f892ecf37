/*
 * Tracking callbacks for video play, pause, progress and finish; the play length defaults to 0
 * when not given.
 */
using BelteZo.Base.Services.Monitoring;

namespace BelteZo.Core.Helpers
{
    public interface IVideoEventTrackingManager
    {
        void OnPlayVideo(int length = 0);

        void OnPauseVideo(int currentVideoPosition, int totalVideoDuration);

        void OnVideoFinished();

        void OnVideoProgress(int watchedDurationInSeconds);
    }
}
