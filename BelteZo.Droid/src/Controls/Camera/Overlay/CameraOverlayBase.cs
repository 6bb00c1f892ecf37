/*
 * Base view for camera overlays that sizes itself to a requested aspect ratio inside the space its
 * parent offers and supplies a shared translucent background colour. Subclasses read
 * BackgroundColor and CropFrameResourceId while drawing, and publish the area they leave open
 * through FrameRect. SetAspectRatio may be called at any time because it requests a new layout
 * pass.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using System;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls.Camera.Overlay
{
    public abstract class CameraOverlayBase : View
    {
        /// <summary>
        /// Stays -1 until Setup is called; IdCameraOverlay draws a crop frame only for values above
        /// zero.
        /// </summary>
        protected int CropFrameResourceId { get; private set; } = -1;

        /// <summary>
        /// Null until a subclass assigns it; both overlays here set it in OnDraw.
        /// </summary>
        public RectF FrameRect { get; protected set; }

        protected Color BackgroundColor { get; private set; }

        private int _width;
        private int _height;

        protected CameraOverlayBase(Context context) : base(context)
        {
            SetBackgroundColor();
        }

        protected CameraOverlayBase(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetBackgroundColor();
        }

        protected CameraOverlayBase(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            SetBackgroundColor();
        }

        public void Setup(int cropFrameResourceId)
        {
            CropFrameResourceId = cropFrameResourceId;
        }

        public void SetAspectRatio(int width, int height)
        {
            _width = width;
            _height = height;
            RequestLayout();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            var availableWidth = MeasureSpec.GetSize(widthMeasureSpec);
            var availableHeight = MeasureSpec.GetSize(heightMeasureSpec);

            // A zero in either dimension means no ratio has been set, so the view simply takes all
            // the available space.
            if (_width == 0 || _height == 0)
            {
                SetMeasuredDimension(availableWidth, availableHeight);
                return;
            }

            // Fits the ratio inside the available box. With ratio 3:4 and 1080x1920 available,
            // 1080 < 1440, so the height becomes 1080*4/3 = 1440. With 1080x1200 available, the
            // width becomes 1200*3/4 = 900. Integer division truncates.
            if (availableWidth < (float)availableHeight * _width / _height)
            {
                var height = availableWidth * _height / _width;
                SetMeasuredDimension(availableWidth, height);
            }
            else
            {
                var width = availableHeight * _width / _height;
                SetMeasuredDimension(width, availableHeight);
            }
        }

        private void SetBackgroundColor()
        {
            var backgroundColor = "181919";
            Color parsedColor;

            try
            {
                // The alpha prefix for opacity 95 goes in front of the RGB digits. If building or
                // parsing it throws, the error is reported and the same RGB is used fully opaque.
                var hexForOpacity = ResourceHelpers.GetAlphaHex2ForOpacity(95);
                parsedColor = Color.ParseColor($"#{hexForOpacity}{backgroundColor}");
            }
            catch (Exception ex)
            {
                var eventTracker = Container.Current.Resolve<IEventTrackingManager>();
                eventTracker.ErrorAsync(ex).FireAndForgetSafeAsync();

                parsedColor = Color.ParseColor($"#{backgroundColor}");
            }

            BackgroundColor = parsedColor;
        }
    }
}
