/*
 * Immutable pair of width and height values, set once through the constructor.
 */
using Android.Content.Res;

namespace BelteZo.Droid.Helpers;

public class DisplaySize
{
    public int Width { get; }

    public int Height { get; }

    public DisplaySize(int width, int height)
    {
        Width = width;
        Height = height;
    }
}
