/*
 * Base for the app's alert dialogs that fill most of the screen. OnCreate inflates the subclass's
 * layout, sizes and styles the window, then runs FindControls, SetupControls and
 * SubscribeToViewEvents in that order. Subclasses override these three hooks and call base so the
 * optional close image keeps working. Dismiss and Dispose both remove the event handlers.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Helpers;
using System;
using Debug = System.Diagnostics.Debug;

namespace BelteZo.Droid.Controls.Dialogs
{
    public abstract class DialogBase : AlertDialog
    {
        /// <summary>
        /// Stays null when the layout has no closeImageView, so every use checks for null first.
        /// </summary>
        private AppCompatImageView _closeButton;

        public DialogBase(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Layout resource that OnCreate passes to SetContentView; each subclass supplies its own.
        /// </summary>
        protected abstract int LayoutId { get; }

        protected virtual void FindControls()
        {
            _closeButton = FindViewById<AppCompatImageView>(Resource.Id.closeImageView);
        }

        protected virtual void SetupControls()
        {
            if (_closeButton != null)
            {
                _closeButton.Clickable = true;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(LayoutId);

            // The window takes 95% of the display width and 90% of its height; on a 1080x2340
            // display that is 1026 by 2106 pixels, with the fractions truncated by the int casts.
            var width = (int)(Context.Resources.DisplayMetrics.WidthPixels * 0.95);
            var height = (int)(Context.Resources.DisplayMetrics.HeightPixels * 0.9);
            Window.SetLayout(width, height);
            Window.SetBackgroundDrawableResource(Resource.Drawable.rounded_background_white);

            // FindControls has to run after SetContentView, because FindViewById only searches the
            // inflated content. Controls are set up before handlers are attached, so setup code
            // does not fire click handlers.
            FindControls();

            SetupControls();

            SubscribeToViewEvents();
        }

        protected virtual void SubscribeToViewEvents()
        {
            if (_closeButton != null)
            {
                _closeButton.Click += CloseButtonOnlick;
            }
        }

        protected virtual void UnsubscribeFromViewEvents()
        {
            if (_closeButton != null)
            {
                // Removing a handler that was never added leaves a .NET event unchanged, so
                // running this from both Dismiss and Dispose is harmless.
                _closeButton.Click -= CloseButtonOnlick;
            }
        }

        private void CloseButtonOnlick(object sender, EventArgs e)
        {
            Dismiss();
        }

        #region Overrides

        public override void Dismiss()
        {
            UnsubscribeFromViewEvents();

            base.Dismiss();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnsubscribeFromViewEvents();

                _closeButton = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
