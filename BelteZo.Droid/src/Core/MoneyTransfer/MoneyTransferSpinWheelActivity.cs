/*
 * Runs a portrait spin-wheel page that shows a static wheel until the viewer taps continue, then
 * plays a GIF once. When the view model publishes GifUrl, the view model becomes the event
 * listener and Glide loads the GIF into a separate image view, with this activity as the request
 * listener. Once the GIF is ready, it is set to loop once, hidden, and given an animation
 * callback, and the view model's CanContinue is set. On continue, the GIF is started and swapped
 * in for the static image before the base continue runs.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using AndroidX.AppCompat.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Load.Resource.Gif;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MoneyTransferSpinWheelActivity : ActivityBase<MoneyTransferSpinWheelViewModel>, IRequestListener
    {
        private Android.Widget.TextView TitleTextView;
        private AppCompatImageView _spinWheelImageView;
        private AppCompatImageView _spinWheelGifView;
        /// <summary>
        /// Null until GifUrl first changes, so load and animation events before that are dropped by
        /// the ?. calls.
        /// </summary>
        private IGifEventTrackingManager _listener;
        protected override int LayoutId => Resource.Layout.MoneyTransfer_SpinWheelActivity;

        protected override int StatusBarColorResourceId => Resource.Color.spinWheelBackgroundColor;
        protected override int NavigationColorResourceId => Resource.Color.spinWheelBackgroundColor;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //Fix Status bar and navigation colors
            if (Window != null && Window.DecorView != null)
            {
                Window.DecorView.SystemUiVisibility = 0;
            }
        }

        protected override void FindControls()
        {
            base.FindControls();

            TitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.title);
            _spinWheelImageView = FindViewById<AppCompatImageView>(Resource.Id.spinWheelImageView);
            _spinWheelGifView = FindViewById<AppCompatImageView>(Resource.Id.spinWheelGifView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The title and the button use the same localized "MT_SpinTheWheel" text.
            TitleTextView.SetText(LocalizationHelpers.GetString("MT_SpinTheWheel"));
            ContinueButton.SetText(LocalizationHelpers.GetString("MT_SpinTheWheel"));
            ContinueButton.SetButtonLayoutGravity(Android.Views.GravityFlags.Center);
            ContinueButton.SetButtonLabelWidthParams(Android.Views.ViewGroup.LayoutParams.WrapContent);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            if (propertyName == nameof(ViewModel.GifUrl))
            {
                // The listener is assigned before the load starts, so Glide's callbacks for this
                // request can reach the view model.
                _listener = ViewModel;
                LoadRewardGifResource();
            }
        }

        protected override void OnContinue()
        {
            // Without the GIF view the method returns early and base.OnContinue is never called.
            if (_spinWheelGifView == null)
                return;

            // Starting the drawable begins playback, which was limited to a single loop in
            // OnResourceReady.
            if (_spinWheelGifView.Drawable is IAnimatable animatable && animatable != null)
                animatable.Start();

            // Swaps the static wheel for the now-playing GIF view.
            _spinWheelImageView.SetVisible(false);
            _spinWheelGifView.SetVisible(true);
            base.OnContinue();
        }

        public bool OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3)
        {
            _listener?.OnLoadFailed();
            // Returning true tells Glide the failure has been handled, so the target's own failure
            // handling is not run.
            return true;
        }

        public bool OnResourceReady(Java.Lang.Object p0, Java.Lang.Object p1, ITarget p2, DataSource p3, bool p4)
        {
            if (p0 is GifDrawable gifDrawable && gifDrawable != null)
            {
                // A loop count of 1 makes the GIF play through once and then stop.
                gifDrawable.SetLoopCount(1);
                _listener?.OnLoad();

                // When CanContinue is already true, the animation is stopped so that it waits for
                // OnContinue.
                if (ViewModel?.CanContinue == true && gifDrawable is IAnimatable animatable && animatable != null)
                {
                    animatable.Stop();
                }

                // The GIF stays hidden behind the static wheel image until OnContinue makes it
                // visible.
                _spinWheelGifView.SetVisible(false);

                gifDrawable?.RegisterAnimationCallback(new SpinWheelGifAnimationCallBack(_listener));

                // The continue action becomes available only after the GIF resource has loaded
                // successfully.
                ViewModel?.SetCanContinue(true);
            }
            // Returning false lets Glide go on to place the drawable into _spinWheelGifView.
            return false;
        }

        private void LoadRewardGifResource()
        {
            // Nothing is requested when the GIF view is missing or the URL is blank, so the
            // activity receives no load callbacks.
            if (_spinWheelGifView == null || string.IsNullOrWhiteSpace(ViewModel?.GifUrl))
            {
                return;
            }

            // The listener is attached before IntoImageView starts the request, so its ready and
            // failed events reach this activity.
            var request = GlideHelpers.From(this, ViewModel?.GifUrl, ImageUrlTypes.Url);
            request?.AddListener(this);
            request.IntoImageView(_spinWheelGifView);
        }
    }
}
