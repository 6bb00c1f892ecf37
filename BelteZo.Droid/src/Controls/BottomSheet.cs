/*
 * Overlays a sheet with an image, title, subtitle and spinner button on an activity's content
 * view, blurs what lies behind it, and tints the status bar with the blur color. FindControls
 * inflates the sheet and looks up its views, and must run first, because every other method works
 * on the fields it fills. SetupControls then fills the content, sets up the blur and attaches the
 * sheet once. Show and HideAndResetStatusBarColor toggle the sheet, and Cleanup detaches it. The
 * content view is both the sheet's parent and the view the blur samples.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Com.EightbitLab.BlurViewBinding;
using BelteZo.Droid.Helpers;
using System;

namespace BelteZo.Droid.Controls
{
    public class BottomSheet : Java.Lang.Object
    {
        private Activity _currentActivity;
        private Color _blurBackgroundColor;
        private ViewGroup _rootView;
        private View _bottomSheet;
        private BlurView _blurView;
        private AppCompatImageView _bottomSheetImageView;
        private TextView _bottomSheetTitleTextView;
        private TextView _bottomSheetSubTitleTextView;
        private ButtonWithSpinner _bottomSheetContinueButton;

        public BottomSheet(Activity activity, Color blurBackgroundColor)
        {
            _currentActivity = activity;
            _blurBackgroundColor = blurBackgroundColor;
        }

        internal void FindControls()
        {
            _rootView = _currentActivity?.FindViewById<View>(Android.Resource.Id.Content) as ViewGroup;
            // The sheet is inflated with no parent, so it is not in the hierarchy until
            // SetupControls adds it to _rootView.
            _bottomSheet = View.Inflate(_currentActivity, Resource.Layout.c3_control_bottom_sheet, null);
            _blurView = _bottomSheet?.FindViewById<BlurView>(Resource.Id.c3_bs_blur_view);
            _bottomSheetImageView = _bottomSheet?.FindViewById<AppCompatImageView>(Resource.Id.c3_bs_warning_image);
            _bottomSheetTitleTextView = _bottomSheet?.FindViewById<TextView>(Resource.Id.c3_bs_title);
            _bottomSheetSubTitleTextView = _bottomSheet?.FindViewById<TextView>(Resource.Id.c3_bs_subtitle);
            _bottomSheetContinueButton = _bottomSheet?.FindViewById<ButtonWithSpinner>(Resource.Id.contnue_button);
        }

        internal void SetupControls(int drawable, string title, string subTitle, string buttonText, float blurRadius, bool isShown = false)
        {
            // With isShown false, the default, the sheet is placed hidden and only appears when
            // Show is called.
            UIHelpers.SetVisible(_bottomSheet, isShown, setToInvisibleInsteadOfGone: true);
            SetImageResource(drawable);
            SetTitleText(title);
            SetSubTitleText(subTitle);
            SetContinueButtonText(buttonText);
            SetupBlurness(blurRadius);

            // Adding a view that already has a parent throws on Android, so a second SetupControls
            // call only refreshes the content and the blur.
            if (_bottomSheet.Parent == null)
            {
                _rootView?.AddView(_bottomSheet);
            }
        }

        internal void SetImageResource(int drawable)
        {
            _bottomSheetImageView?.SetImageResource(drawable);
        }

        internal void SetTitleText(string title)
        {
            _bottomSheetTitleTextView.SetText(title);
        }

        internal void SetSubTitleText(string subTitle)
        {
            _bottomSheetSubTitleTextView.SetText(subTitle);
        }

        internal void SetContinueButtonText(string buttonText)
        {
            _bottomSheetContinueButton?.SetText(buttonText);
        }

        internal ButtonWithSpinner GetContinueButton()
        {
            return _bottomSheetContinueButton;
        }

        internal void SetupBlurness(float blurRadius = 5f)
        {
            // Without the blur view or the content view there is nothing to blur, and the sheet is
            // left unblurred.
            if (_blurView == null || _rootView == null)
            {
                return;
            }

            // The content view gets a white background, which is then handed to the blur as its
            // frame clear drawable, so areas the content does not paint come out white in the
            // blur.
            _rootView.SetBackgroundColor(Color.White);

            IBlurAlgorithm blurAlgorithm;

            // Check https://github.com/Dimezis/BlurView (Step 2. Choose a BlurAlgorithm) to see why we use api R as version code to switch
            // the blur algorithm
            if (Build.VERSION.SdkInt > BuildVersionCodes.R)
            {
                blurAlgorithm = new RenderEffectBlur();
            }
            else
            {
                blurAlgorithm = new RenderScriptBlur(_currentActivity);
            }

            // The overlay color is the blur color cast to its packed ARGB int and is laid over the
            // blurred content; blurRadius defaults to 5 when this method is called directly.
            _blurView.SetupWith(_rootView, blurAlgorithm)
                        .SetFrameClearDrawable(_rootView.Background)
                        .SetOverlayColor((int) _blurBackgroundColor)
                        .SetBlurRadius(blurRadius);

            // The status bar takes the blur color here and again in Show, so it matches the
            // overlay whichever of the two runs last.
            _currentActivity?.Window.SetStatusBarColor(_blurBackgroundColor);
        }

        internal void Show()
        {
            _currentActivity?.Window.SetStatusBarColor(_blurBackgroundColor);
            UIHelpers.SetVisible(_bottomSheet);
        }

        internal void HideAndResetStatusBarColor(int colorResourceId)
        {
            _currentActivity?.Window.SetStatusBarColor(ResourceHelpers.GetColor(_currentActivity, colorResourceId));
            UIHelpers.SetVisible(_bottomSheet, false);
        }

        internal void Cleanup()
        {
            // Removes the sheet only while it is attached, so calling Cleanup twice or before
            // SetupControls does nothing.
            if (_bottomSheet?.Parent != null)
            {
                _rootView?.RemoveView(_bottomSheet);
            }
        }
    }
}
