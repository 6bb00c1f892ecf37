/*
 * Draws an overlay that covers the preview in the background colour, leaves a rounded window open
 * in the middle, and draws a crop frame inside that window and a thin border around it. Each
 * OnDraw renders into an off-screen bitmap the size of the canvas, so the Clear mode erases only
 * the overlay's own pixels before the result is drawn onto the view in one step.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls.Camera.Overlay
{
    public class IdCameraOverlay : CameraOverlayBase
    {
        private const float Padding = 30;

        private Context _context;
        private Paint _overlayPaint;

        public IdCameraOverlay(Context context) : this(context, null)
        {
        }

        public IdCameraOverlay(Context context, IAttributeSet attrs) : this(context, attrs, -1)
        {
        }

        public IdCameraOverlay(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (_overlayPaint == null) return;
            // A fresh bitmap is allocated on every draw, matching the canvas size at that moment.
            var overlay = Bitmap.CreateBitmap(canvas.Width, canvas.Height, Bitmap.Config.Argb8888);

            if (overlay == null)
                return;

            var overlayCanvas = new Canvas(overlay);
            overlayCanvas.DrawPaint(_overlayPaint);

            // FrameRect is recomputed each draw, so it follows size changes.
            FrameRect = GetWindowRect(canvas);

            CutWindowForIdOverlay(overlayCanvas, FrameRect);
            FillWindowWithIdOverlay(overlayCanvas, FrameRect);
            canvas.DrawBitmap(overlay, 0, 0, _overlayPaint);
        }

        private void Init(Context context)
        {
            _context = context;

            _overlayPaint = new Paint(PaintFlags.AntiAlias)
            {
                Color = BackgroundColor
            };

            _overlayPaint.SetStyle(Android.Graphics.Paint.Style.Fill);
        }

        /// <summary>
        /// The window spans the canvas width less Padding on each side, with a width-to-height
        /// ratio of 1.58, and is centred vertically. For example, a 1080x1440 canvas gives width
        /// 1020, height about 645.6 and top about 397.2.
        /// </summary>
        private static RectF GetWindowRect(Canvas canvas)
        {
            var width = canvas.Width - (Padding * 2f);
            var height = width / 1.58f;

            var top = (canvas.Height - height) / 2;
            var bottom = top + height;

            return new RectF(Padding, top, (Padding + width), bottom);
        }

        private void CutWindowForIdOverlay(Canvas canvas, RectF rect)
        {
            // Without the paint or display metrics nothing is cut, and the whole overlay stays
            // covered.
            if (_overlayPaint == null || _context?.Resources?.DisplayMetrics == null)
                return;

            var radius = (int)_context.Resources.GetDimension(Resource.Dimension.id_overlay_corner_radius);
            // The pixel dimension is divided by density, so 24 px at density 3 gives a radius of
            // 8.
            var scaledRadius = radius / _context.Resources.DisplayMetrics.Density;

            // Clear makes the window transparent. The mode is reset afterwards so that later uses
            // of the same paint, including the final bitmap draw, paint normally.
            _overlayPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Clear));
            canvas.DrawRoundRect(rect, scaledRadius, scaledRadius, _overlayPaint);
            _overlayPaint.SetXfermode(null);
        }

        private void FillWindowWithIdOverlay(Canvas canvas, RectF rect)
        {
            if (canvas == null || rect == null)
                return;

            if (CropFrameResourceId > 0)
            {
                // The crop frame sits Padding inside the window on every side; each edge is cast
                // to int before the offset is applied.
                var l = (int)rect.Left + Padding;
                var r = (int)rect.Right - Padding;
                var t = (int)rect.Top + Padding;
                var b = (int)rect.Bottom - Padding;

                var cropFrameDrawable = ResourceHelpers.GetDrawable(_context, CropFrameResourceId);
                if (cropFrameDrawable != null)
                {
                    cropFrameDrawable.SetBounds((int)l, (int)t, (int)r, (int)b);
                    cropFrameDrawable.Draw(canvas);
                }
            }

            var overlay = ResourceHelpers.GetDrawable(_context, Resource.Drawable.showcase_thin_border);
            if (overlay != null)
            {
                // The border extends 2 px outside the window on every side.
                overlay.SetBounds((int)rect.Left - 2, (int)rect.Top - 2, (int)rect.Right + 2, (int)rect.Bottom + 2);
                overlay.Draw(canvas);
            }
        }
    }
}
