/*
 * Enumerates player states: none, prepare requested, ready, playing, paused, finished.
 */
namespace BelteZo.Droid.Controls
{
    public enum C3VideoPlayerStatus
    {
        None,
        PrepareRequested,
        ReadyToPlay,
        Playing,
        Paused,
        Finished
    }
}
