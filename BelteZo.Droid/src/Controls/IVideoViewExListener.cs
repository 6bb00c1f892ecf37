/*
 * Combines MediaPlayer prepared, error, completion and info callbacks with video play, pause and
 * resume notifications.
 */
using Android.Media;

namespace BelteZo.Droid.Controls;

public interface IVideoViewExListener : MediaPlayer.IOnPreparedListener, MediaPlayer.IOnErrorListener,
    MediaPlayer.IOnCompletionListener, MediaPlayer.IOnInfoListener
{
    void OnPlayVideo();

    void OnPauseVideo();

    void OnResumeVideo();
}
