/*
 * Lists indicator directions: the four sides plus Auto.
 */
namespace BelteZo.Droid.Controls.Tooltip.Helpers
{
    public enum IndicatorDirection
    {
        Left,
        Top,
        Right,
        Bottom,
        Auto
    }
}
