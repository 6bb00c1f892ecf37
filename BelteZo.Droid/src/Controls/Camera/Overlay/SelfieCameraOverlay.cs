/*
 * Draws an overlay that fills the view with the background colour everywhere except a centred
 * vertical oval, then draws a padded border drawable around that oval. The oval's bounds are
 * stored in FrameRect on each draw.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using BelteZo.Droid.Helpers;
using Path = Android.Graphics.Path;

namespace BelteZo.Droid.Controls.Camera.Overlay
{
    public class SelfieCameraOverlay : CameraOverlayBase
    {
        private const float Padding = 120;

        readonly Path _path = new Path();

        private Context _context;
        private Paint _windowPaint;

        public SelfieCameraOverlay(Context context) : this(context, null)
        {
        }

        public SelfieCameraOverlay(Context context, IAttributeSet attrs) : this(context, attrs, -1)
        {
        }

        public SelfieCameraOverlay(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // The path field is reused, so it must be reset or ovals from earlier draws would pile
            // up.
            _path.Reset();

            var facialCircleAspectRatio = 1.23f;

            var ovalWidth = canvas.Width - (Padding * 2);
            var ovalHeight = ovalWidth * facialCircleAspectRatio;

            var ovalLeft = Padding;
            var ovalRight = Padding + ovalWidth;

            // The oval is the canvas width less 2*Padding wide and 1.23 times as tall. For
            // 1080x1920 it is 840 by 1033.2, with top ((1920/1.23) - 1033.2)/2 ≈ 263.9.
            var ovalTop = ((canvas.Height / facialCircleAspectRatio) - ovalHeight) / 2;
            var ovalBottom = ovalTop + ovalHeight;

            FrameRect = new RectF(ovalLeft, ovalTop, ovalRight, ovalBottom);

            _path.AddOval(FrameRect, Path.Direction.Cw);
            // InverseEvenOdd makes the path cover everything outside the oval, so after ClipPath
            // the DrawColor fills only that outside area.
            _path.SetFillType(Path.FillType.InverseEvenOdd);
            canvas.DrawOval(FrameRect, _windowPaint);
            canvas.DrawPath(_path, _windowPaint);
            canvas.ClipPath(_path);
            canvas.DrawColor(BackgroundColor);

            var overlay = ResourceHelpers.GetDrawable(_context, Resource.Drawable.showcase_circle_border_padded);

            if (overlay != null)
            {
                overlay.SetBounds((int)FrameRect.Left - 4, (int)FrameRect.Top - 4, (int)FrameRect.Right + 4, (int)FrameRect.Bottom + 4);
            }

            // The clip is still in effect, so only the part of the border outside the oval shows.
            overlay?.Draw(canvas);
        }

        private void Init(Context context)
        {
            _context = context;
            _windowPaint = new Paint { Color = Color.Transparent };
        }
    }
}
