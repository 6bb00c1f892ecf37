/*
 * Draws a dimmed layer over its whole area, with holes cut out around a set of anchor views in a
 * chosen highlight shape. The image is drawn once into a cached bitmap and copied on each draw
 * pass. The cache is rebuilt when layout runs, when the anchors are replaced or when the bitmap is
 * gone. While building, each hole's rectangle is recorded so touches can be tested against the
 * highlighted areas. A transparent background color turns the overlay into a plain view that draws
 * nothing of its own and reports no anchor hits.
 */
using Android.Content;
using Android.Graphics;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using Android.Views;
using Android.Graphics.Drawables;

namespace BelteZo.Droid.Controls.Tooltip
{
    public class OverlayView : View
    {
        /// <summary>
        /// Starts true so the first draw builds the bitmap.
        /// </summary>
        private bool _invalidated = true;
        private readonly HighlightShapes _highlightShape;
        private readonly float _offset;
        private float _highlightCornerRadius;
        private readonly Context _context;
        private Bitmap _bitmap;
        private View[] _anchorViews;
        private RectF[] _anchorViewsRects;
        private readonly Color _backgroundColor = Color.Black;

        internal OverlayView(Context context, View[] anchorViews, HighlightShapes highlightShape, float offset, Color backgroundColor, float cornerRadius) : base(context)
        {
            _anchorViews = anchorViews;
            _offset = offset;
            _highlightShape = highlightShape;
            _backgroundColor = backgroundColor;
            _highlightCornerRadius = cornerRadius;
            _context = context;

            // The hole rectangles are allocated only for a non-empty anchor list with a visible
            // background; otherwise the array stays null and the touch test always returns false.
            if (_anchorViews is not null and { Length: > 0 } && _backgroundColor != Color.Transparent)
            {
                _anchorViewsRects = new RectF[_anchorViews.Length];
            }
        }

        protected override void DispatchDraw(Canvas canvas)
        {
            // Transparent mode skips all bitmap work and just draws children normally.
            if (_backgroundColor == Color.Transparent)
            {
                base.DispatchDraw(canvas);
                return;
            }

            // If the view has no size yet, CreateWindowFrame returns early, nothing is drawn, and
            // _invalidated stays true so the next pass tries again.
            if (_invalidated || _bitmap == null || _bitmap.IsRecycled)
            {
                CreateWindowFrame();
            }

            if (_bitmap != null && !_bitmap.IsRecycled)
            {
                canvas.DrawBitmap(_bitmap, 0f, 0f, null);
            }
        }

        internal bool IsTouchedOnAnchorViews(MotionEvent e)
        {
            // Uses strict comparisons, so a touch exactly on a hole's edge does not count. RawX
            // and RawY are compared against rectangles stored relative to this view.
            if (_anchorViewsRects == null) return false;
            for (var i = 0; i < _anchorViewsRects.Length; i++)
            {
                var rect = _anchorViewsRects[i];
                if (e.RawX > rect.Left && e.RawX < rect.Right && e.RawY > rect.Top && e.RawY < rect.Bottom)
                {
                    return true;
                }
            }
            return false;
        }

        private void CreateWindowFrame()
        {
            var width = MeasuredWidth;
            var height = MeasuredHeight;

            // The view is not measured yet; leaving _invalidated set makes the build happen on a
            // later draw.
            if (width <= 0 || height <= 0)
            {
                return;
            }

            // The old bitmap is recycled before being replaced so its memory is freed at once.
            if (_bitmap != null && !_bitmap.IsRecycled)
            {
                _bitmap.Recycle();
            }

            _bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            var bitmapCanvas = new Canvas(_bitmap);
            var backgroundRect = new RectF(0, 0, width, height);
            var paint = new Paint(PaintFlags.AntiAlias)
            {
                Color = _backgroundColor,
                AntiAlias = true
            };

            // The alpha from the integer resource (0 to 255) replaces whatever alpha
            // _backgroundColor carries.
            paint.Alpha = Resources.GetInteger(Resource.Integer.tooltip_background_alpha);

            bitmapCanvas.DrawRect(backgroundRect, paint);

            if (_anchorViews != null)
            {
                for (var i = 0; i < _anchorViews.Length; i++)
                {
                    var anchorView = _anchorViews[i];
                    // With SrcOut, result alpha equals source alpha times (1 minus destination
                    // alpha). A transparent source gives 0, so the shape clears the dim layer
                    // under it.
                    paint.Color = Color.Transparent;
                    paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcOut));

                    var rect = anchorView.CalculateRectInWindow();
                    var thisRect = this.CalculateRectInWindow();
                    // Converts the anchor's window position to this view's coordinates. Example:
                    // anchor at (100, 300), overlay at (0, 50), offset 8 gives left 92, top 242,
                    // right 108 plus width, bottom 258 plus height.
                    var rectLeft = rect.Left - thisRect.Left;
                    var rectTop = rect.Top - thisRect.Top;
                    var overlayViewRect = new RectF(rectLeft - _offset, rectTop - _offset,
                        rectLeft + anchorView.MeasuredWidth + _offset, rectTop + anchorView.MeasuredHeight + _offset);

                    // Anchors passed later through SetAnchorViews can outnumber the slots made in
                    // the constructor; extra anchors are still cut out but are not recorded for
                    // hit testing.
                    if (_anchorViewsRects != null && _anchorViewsRects.Length > i)
                    {
                        _anchorViewsRects[i] = overlayViewRect;
                    }

                    switch (_highlightShape)
                    {
                        case HighlightShapes.Rectangular:
                            bitmapCanvas.DrawRect(overlayViewRect, paint);
                            break;

                        case HighlightShapes.RectangularRounded:
                            if (anchorView.Background is GradientDrawable backgroundShapeDrawable)
                            {
                                if (backgroundShapeDrawable.CornerRadius > 0)
                                {
                                    // A positive radius from the anchor's own GradientDrawable
                                    // replaces the field, so it also applies to later anchors and
                                    // later rebuilds.
                                    _highlightCornerRadius = backgroundShapeDrawable.CornerRadius;
                                }
                            }
                            // Clamped so DrawRoundRect never gets a negative radius.
                            if (_highlightCornerRadius < 0)
                            {
                                _highlightCornerRadius = 0;
                            }
                            bitmapCanvas.DrawRoundRect(overlayViewRect, _highlightCornerRadius, _highlightCornerRadius, paint);
                            break;

                        case HighlightShapes.Oval:
                            bitmapCanvas.DrawOval(overlayViewRect, paint);
                            break;
                    }
                }
            }

            // Cleared only after a full build; the early return above leaves it set.
            _invalidated = false;
        }

        public override bool IsInEditMode => _backgroundColor != Color.Transparent || base.IsInEditMode;

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);
            // Any layout pass may move the anchors or resize this view, so the bitmap is rebuilt
            // on the next draw.
            _invalidated = true;
        }

        public void SetAnchorViews(View[] anchorViews)
        {
            // The rectangle array is not resized here; it keeps the size chosen in the
            // constructor.
            _anchorViews = anchorViews;
            _invalidated = true;
            Invalidate();
        }
    }
}
