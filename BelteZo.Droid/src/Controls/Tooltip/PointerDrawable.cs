/*
 * Each Draw call builds a new closed triangular path inside the current Bounds and fills it with
 * one paint made in the constructor. The direction is fixed at construction and decides which
 * corner points the path joins.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using Path = Android.Graphics.Path;

namespace BelteZo.Droid.Controls.Tooltip
{
    /// <summary>
    /// The default tooltip indicator: a triangle in the indicator colour filling its bounds, its
    /// tip on the side the indicator points to.
    /// </summary>
    public class PointerDrawable : Drawable
    {
        /// <summary>
        /// Anti-aliased fill paint, made once and reused on every Draw, so the triangle is solid
        /// with smooth slanted edges.
        /// </summary>
        private readonly Paint _paint;
        private readonly IndicatorDirection _direction;

        public PointerDrawable(Context context, Color color, IndicatorDirection direction)
        {
            _paint = new Paint(PaintFlags.AntiAlias) { Color = color };
            _paint.SetStyle(Paint.Style.Fill);
            _direction = direction;
        }

        public override void Draw(Canvas canvas)
        {
            var bounds = Bounds;
            var path = new Path();

            // Top, Left and Right each have a case; every other direction takes the default, with
            // the tip at the bottom centre and the base along the top edge. Example: bounds
            // (0,0)-(20,10) with Top gives (0,10), (10,0) and (20,10).
            switch (_direction)
            {
                case IndicatorDirection.Top:
                    path.MoveTo(bounds.Left, bounds.Bottom);
                    path.LineTo(bounds.CenterX(), bounds.Top);
                    path.LineTo(bounds.Right, bounds.Bottom);
                    break;
                case IndicatorDirection.Left:
                    path.MoveTo(bounds.Right, bounds.Top);
                    path.LineTo(bounds.Left, bounds.CenterY());
                    path.LineTo(bounds.Right, bounds.Bottom);
                    break;
                case IndicatorDirection.Right:
                    path.MoveTo(bounds.Left, bounds.Top);
                    path.LineTo(bounds.Right, bounds.CenterY());
                    path.LineTo(bounds.Left, bounds.Bottom);
                    break;
                default:
                    path.MoveTo(bounds.Left, bounds.Top);
                    path.LineTo(bounds.CenterX(), bounds.Bottom);
                    path.LineTo(bounds.Right, bounds.Top);
                    break;
            }

            path.Close();
            canvas.DrawPath(path, _paint);
        }
    }
}
