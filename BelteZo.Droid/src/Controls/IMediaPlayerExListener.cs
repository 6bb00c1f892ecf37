/*
 * Combines MediaPlayer prepared, error, completion and info callbacks with audio play, pause and
 * resume notifications.
 */
using Android.Media;

namespace BelteZo.Droid.Controls;

public interface IMediaPlayerExListener : MediaPlayer.IOnPreparedListener, MediaPlayer.IOnErrorListener,
    MediaPlayer.IOnCompletionListener, MediaPlayer.IOnInfoListener
{
    void OnPlayAudio();

    void OnPauseAudio();

    void OnResumeAudio();
}
