using Android.Graphics;

namespace BelteZo.Droid.Controls.Tooltip.Settings
{
    /// <summary>
    /// Overlay options with defaults: offset -1, match parent, black background, rounded-rectangle
    /// highlight, and hidden.
    /// </summary>
    public class OverlaySettings
    {
        public float Offset { get; set; } = -1;

        public bool IsMatchParent { get; set; } = true;

        public Color WindowBackgroundColor { get; set; } = Color.Black;

        public int HighlightRadius { get; set; }

        public HighlightShapes HighlightShape { get; set; } = HighlightShapes.RectangularRounded;

        public bool Show { get; set; }
    }
}
