using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace BelteZo.Droid.Controls.Tooltip.Settings
{
    /// <summary>
    /// Tooltip options with defaults: bottom gravity, wrap-content width and height, margin and
    /// padding of -1, and the framework's text1 id as the text view. MaxWidth starts at zero.
    /// </summary>
    public class TooltipSettings
    {
        public GravityFlags Gravity { get; set; } = GravityFlags.Bottom;

        public float MaxWidth { get; set; }

        public int Width { get; set; } = ViewGroup.LayoutParams.WrapContent;

        public int Height { get; set; } = ViewGroup.LayoutParams.WrapContent;

        public float Margin { get; set; } = -1;

        public float Padding { get; set; } = -1;

        public Drawable BackgroundDrawable { get; set; }

        public int TextViewId { get; set; } = Android.Resource.Id.Text1;

        public Color TextColor { get; set; }

        public bool Focusable { get; set; }
    }
}
