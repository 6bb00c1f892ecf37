/*
 * Full-screen video screen: it plays the video whose URL arrives in the view model's VideoDetails
 * and offers two choices. The continue button runs DeactivatePackAsyncCommand and the second
 * button runs DontDeactivatePackAsynCommmand. Controls shared with FullScreenVideoActivity are
 * assigned to its inherited properties in FindControls before the base method runs. A language
 * change runs the view model's ChangeLanguageAsyncCommand and then the base language handling, and
 * the busy state also drives the continue button's spinner. Click handlers are bound in
 * SubscribeToViewEvents and removed in UnsubscribeFromViewEvents.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.ProgressIndicator;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules;
using BelteZo.Core.Modules.MobileRecharge.AutomaticRechargeDeactivation;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Buttons;

namespace BelteZo.Droid.Core.MobileRecharge.AutomaticRechargeDeactivation
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class DeactivateRechargeBundleVideoActivity : FullScreenVideoActivity<MobileRechargeDeactivateBundleVideoViewModel>
    {
        /// <summary>
        /// Found under the closeButton id and hidden during setup.
        /// </summary>
        private ButtonWithSpinner _nextButton;
        private Button _dontDeactivateButton;

        protected override int LayoutId
            => Resource.Layout.ftd_mobile_recharge_deactivate_bundle_video;

        protected override void FindControls()
        {
            // Every inherited control property is filled first, and base.FindControls runs only
            // after all of them are assigned.
            BackButton = FindViewById<AppCompatImageView>(Resource.Id.backButton);
            VideoView = FindViewById<VideoViewEx>(Resource.Id.videoView);
            VideoProgressBar = FindViewById<LinearProgressIndicator>(Resource.Id.videoProgressBar);
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.changeLanguageButton);
            ContinueButton = FindViewById<ButtonWithSpinner>(Resource.Id.continueButton);
            VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.videoBusySpinner);
            ReplayButton = FindViewById<AppCompatImageView>(Resource.Id.replayButton);
            _dontDeactivateButton = FindViewById<Button>(Resource.Id.dontDeactivateButton);
            _nextButton = FindViewById<ButtonWithSpinner>(Resource.Id.closeButton);

            base.FindControls();
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _nextButton.SetVisible(false);

            VideoView
                ?.SetVisible(true);

            // Passing false keeps the video surface below the window, so the buttons drawn over it
            // stay visible.
            VideoView
                ?.SetZOrderOnTop(false);

            // The player status starts at None before any URL has arrived.
            UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);

            ContinueButton
                ?.SetButtonType(ButtonStyleType.Secondary);

            ContinueButton
                ?.SetText(LocalizationHelpers.GetString("MobileRecharge_Bundle_Deactivate_Continue_Button"));

            ChangeLanguageButton
                ?.SetStyleProperty(ButtonStyleProperty.TextColor, Resource.Color.tertiaryButtonTextColor);

            ChangeLanguageButton
                .SetText(LocalizationHelpers.GetString("ML_ChangeLanguage"));

            _dontDeactivateButton
                ?.SetText(LocalizationHelpers.GetString("MobileRecharge_Bundle_Dont_Deactivate_Button"));
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // The continue button follows the same nullable busy flag, so it shows its spinner
            // while work is running.
            ContinueButton
                ?.SetIsBusy(isBusy);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(ContinueButton, OnDeactivateButtonClick);
            UIHelpers.BindClick(_dontDeactivateButton, OnDontDeactivateButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // The same handlers are unbound before the base teardown, the reverse of the order
            // used when subscribing.
            UIHelpers.UnbindClick(ContinueButton, OnDeactivateButtonClick);
            UIHelpers.UnbindClick(_dontDeactivateButton, OnDontDeactivateButtonClick);

            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Playback starts only when VideoDetails changes to a non-null value; a null Url
            // inside it is still passed on to PlayVideoFromUrl.
            if (propertyName == nameof(ViewModel.VideoDetails) &&
               ViewModel?.VideoDetails != null)
            {
                PlayVideoFromUrl(ViewModel?.VideoDetails?.Url);
            }
        }

        protected override void ChangeVideoLanguage(object sender, System.EventArgs e)
        {
            // While the view model is busy, the tap is ignored entirely, including the base
            // handling.
            if (ViewModel != null &&
               ViewModel.IsBusy)
            {
                return;
            }

            // The command is started without awaiting it, so the base handler runs right away and
            // not after the command completes.
            ViewModel?.ChangeLanguageAsyncCommand
                ?.ExecuteAsync()
                ?.FireAndForgetSafeAsync();

            base.ChangeVideoLanguage(sender, e);
        }

        private void OnDeactivateButtonClick(object sender, System.EventArgs e)
        {
            // The deactivation command is started without awaiting it; its outcome is handled by
            // the view model.
            ViewModel
                ?.DeactivatePackAsyncCommand
                .ExecuteAsync()
                .FireAndForgetSafeAsync();
        }

        private void OnDontDeactivateButtonClick(object sender, System.EventArgs e)
        {
            // Declining starts its own command in the same fire-and-forget way.
            ViewModel
                ?.DontDeactivatePackAsynCommmand
                .ExecuteAsync()
                .FireAndForgetSafeAsync();
        }
    }
}
