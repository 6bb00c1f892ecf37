/*
 * Holds indicator options: visibility, direction, type, drawable, colour and size. It is data
 * only; another class reads it.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using BelteZo.Droid.Controls.Tooltip.Helpers;

namespace BelteZo.Droid.Controls.Tooltip.Settings
{
    public class IndicatorSettings
    {
        public bool Show { get; set; }

        public IndicatorDirection Direction { get; set; }

        public IndicatorType Type { get; set; }

        public Drawable Drawable { get; set; }

        public Color Color { get; set; }

        public float Height { get; set; }

        public float Width { get; set; }
    }
}
