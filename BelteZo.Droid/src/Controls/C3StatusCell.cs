/*
 * Draws a single step of the status row: a connector, a status view whose GradientDrawable
 * background supplies a stroke and a fill, an icon and a label. The constructors inflate the cell
 * layout into this ConstraintLayout and keep the child views. SetUpControls then colors them and,
 * for any cell but the first, shifts the cell left so it overlaps its neighbor. The cell expects
 * to sit in a LinearLayout, as C3Status places it.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Droid.Helpers;
using PorterDuff = Android.Graphics.PorterDuff;
using static Android.Views.ViewGroup;

namespace BelteZo.Droid.Controls
{
    public class C3StatusCell : ConstraintLayout
    {
        private Context _context;
        private View _connector;
        private View _statusView;
        private AppCompatImageView _statusIcon;
        private TextView _statusTextView;

        public C3StatusCell(Context context) : base(context)
        {
            Init(context);
        }

        public C3StatusCell(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        public C3StatusCell(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init(context);
        }

        private void Init(Context context)
        {
            _context = context;

            var view = LayoutInflater.FromContext(_context).Inflate(Resource.Layout.c3_control_status_cell, this, true);

            _connector = view.FindViewById<View>(Resource.Id.connector);
            _statusView = view.FindViewById<View>(Resource.Id.status_view);
            _statusIcon = view.FindViewById<AppCompatImageView>(Resource.Id.status_icon);
            _statusTextView = view.FindViewById<TextView>(Resource.Id.status_text);
        }

        internal void SetUpControls(Color connectorColor, Color strokeColor, Color statusBgColor, int statusIconId, string text, Color statusIconTintColor, Color textColor, bool isFirstChild = false)
        {
            // Connector
            _connector?.SetBackgroundColor(connectorColor);
            _connector?.SetVisible(!isFirstChild);

            // Status stroke color & margin
            if (_statusView?.Background?.Mutate() is GradientDrawable statusViewBackground)
            {
                // Mutate gives this cell its own copy of the background state, so the stroke and
                // fill changes do not alter other views built from the same drawable resource. The
                // dimension is in pixels, and Convert.ToInt32 rounds it, so 2.5 becomes 2.
                statusViewBackground.SetStroke(Convert.ToInt32(_context.Resources.GetDimension(Resource.Dimension.DesignSizeSpacing3)), strokeColor);
            }

            // Status bg color
            if (_statusView?.Background is GradientDrawable statusViewBg)
            {
                // Background now returns the mutated drawable, so the fill lands on the same
                // unshared copy.
                statusViewBg.SetColor((int)statusBgColor);
            }

            // Status icon
            _statusIcon?.SetImageResource(statusIconId);
            // SrcIn keeps the icon's shape and replaces its colors with the tint.
            _statusIcon?.SetColorFilter(statusIconTintColor, PorterDuff.Mode.SrcIn);

            // Status text
            _statusTextView?.SetText(text);
            _statusTextView?.SetTextColor(textColor);

            if (!isFirstChild)
            {
                // The cast needs LinearLayout.LayoutParams, which C3Status assigns; any other
                // parameter type throws. The margin shrinks by one grid unit each time this runs.
                var layoutParams = (LinearLayout.LayoutParams)LayoutParameters;
                if (layoutParams != null)
                {
                    layoutParams.LeftMargin -= Convert.ToInt32(_context.Resources.GetDimension(Resource.Dimension.DesignGridUnit));
                }
            }
        }
    }
}
