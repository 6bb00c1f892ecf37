/*
 * Lists highlight shapes: oval, rectangular, and rectangular with rounded corners.
 */
namespace BelteZo.Droid.Controls.Tooltip
{
    public enum HighlightShapes
    {
        Oval,
        Rectangular,
        RectangularRounded
    }
}
