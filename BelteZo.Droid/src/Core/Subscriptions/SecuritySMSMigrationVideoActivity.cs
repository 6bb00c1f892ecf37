/*
 * Plays a looping SMS migration video on top of FullScreenVideoActivity, with upgrade, no-thanks
 * and change-language buttons. Views are found and styled first, the back button is hidden and the
 * replay icon is tinted white. Each non-null VideoDetails change starts playback from its URL.
 * Each time playback ends, the video restarts and a loop is counted. Upgrade runs
 * ActivateSMSMigrationCommandAsync, no-thanks runs ConfirmationAsyncCommand and the language
 * button runs ChangeLanguageAsyncCommand. None of these calls is awaited.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Media;
using Android.Views;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Subscriptions;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using AndroidX.Core.Widget;
using Android.Content.Res;
using Android.Graphics;
using BelteZo.Droid.Helpers;
using AndroidX.AppCompat.Widget;
using BelteZo.Localization;
using BelteZo.Models.Buttons;

namespace BelteZo.Droid.Core.Subscriptions
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SecuritySMSMigrationVideoActivity : FullScreenVideoActivity<SecuritySMSMigrationVideoViewModel>
    {
        private ButtonWithSpinner _noThanksButton;

        protected override int StatusBarColorResourceId => Resource.Color.Background;

        protected override int BackgroundColorResourceId => Resource.Color.Background;

        protected override int LayoutId => Resource.Layout.fragment_security_sms_migration;
        
        #region Events
		
        /// <summary>
        /// Restarts the video before counting, so looping goes on even when the count command is
        /// null.
        /// </summary>
        public override void OnCompletion(MediaPlayer? mp)
        {
            base.OnCompletion(mp);
            LoopVideo();
            var loopCountCommand = ViewModel.IncrementLoopCountAsyncCommand;
            if (loopCountCommand == null) return;
            TaskUtilities.FireAndForgetSafeAsync(loopCountCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        #endregion
        
        protected override void FindControls()
        {
            base.FindControls();
            // These assignments fill base-class properties that FullScreenVideoActivity's video
            // and button logic relies on.
            BackButton = FindViewById<AppCompatImageView>(Resource.Id.backButton);
            ReplayButton = FindViewById<AppCompatImageView>(Resource.Id.replayButton);                
            VideoView = FindViewById<VideoViewEx>(Resource.Id.videoView);
            ContinueButton = FindViewById<ButtonWithSpinner>(Resource.Id.continueButton);
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.changeLanguageButton);
            VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.videoBusySpinner);
            // The no-thanks role goes to the view with the id doItLaterButton.
            _noThanksButton = FindViewById<ButtonWithSpinner>(Resource.Id.doItLaterButton);
            // This second lookup replaces the one above, so the gray change-language button is the
            // one styled, labelled and bound below.
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.change_language_gray_Buttton);
        }
		
        protected override void SetupControls()
        {
            base.SetupControls();

            ChangeLanguageButton?.SetStyleProperty(ButtonStyleProperty.TextColor, Resource.Color.dark_grey);
            UIHelpers.SetText(ChangeLanguageButton, LocalizationHelpers.GetString("ML_ChangeLanguage"));
            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("SecuritySmsMigration_Upgrade"));
            UIHelpers.SetText(_noThanksButton, LocalizationHelpers.GetString("SecuritySmsMigration_NoThanks"));
            // Background and border use the same colour, so the border does not stand out from the
            // fill.
            _noThanksButton.SetStyleProperty(ButtonStyleProperty.BackgroundColor, Resource.Color.glaxay_blue);
            _noThanksButton.SetStyleProperty(ButtonStyleProperty.BorderColor, Resource.Color.glaxay_blue);
            UIHelpers.SetVisible(VideoView, true, false);
            VideoView?.SetZOrderOnTop(false);
            UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);
            // The back button is hidden; the replay icon, when present, is tinted white.
            UIHelpers.SetVisible(BackButton, false, false);      
            if (ReplayButton != null)
            {
                ImageViewCompat.SetImageTintList(ReplayButton, ColorStateList.ValueOf(Color.White));
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            UIHelpers.BindClick(ContinueButton, UpgradeButtonClickAsync);
            UIHelpers.BindClick(_noThanksButton, NoThanksButtonClickAsync);
            // This direct binding runs ChangeLanguageAsyncCommand without the IsBusy check that
            // ChangeVideoLanguage makes.
            UIHelpers.BindClick(ChangeLanguageButton, ChangeLanguageButtonClickAsync);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Unbinds the same three delegates bound in SubscribeToViewEvents, so a resume does
            // not stack duplicate handlers.
            base.UnsubscribeFromViewEvents();
            UIHelpers.UnbindClick(ContinueButton, UpgradeButtonClickAsync);
            UIHelpers.UnbindClick(_noThanksButton, NoThanksButtonClickAsync);
            UIHelpers.UnbindClick(ChangeLanguageButton, ChangeLanguageButtonClickAsync);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // A change to null VideoDetails is ignored, so the current video keeps playing.
            if (propertyName == nameof(ViewModel.VideoDetails) && ViewModel?.VideoDetails != null)
            {
                PlayVideoFromUrl(ViewModel?.VideoDetails?.Url);
            }
        }

        protected override void ChangeVideoLanguage(object? sender, EventArgs e)
        {
            // Ignored while the view model is busy. The base handler still runs when ViewModel is
            // null.
            if (ViewModel != null && ViewModel.IsBusy) return;
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.ChangeLanguageAsyncCommand?.ExecuteAsync());
            base.ChangeVideoLanguage(sender, e);
        }
        
        protected override void OnResume()
        {
            base.OnResume();
            // Clears the fullscreen flag after base.OnResume so the status bar stays visible.
            Window.ClearFlags(WindowManagerFlags.Fullscreen);
        }

        #region Methods

        /// <summary>
        /// Returns void despite the Async suffix. It starts the command and returns at once, and
        /// errors go to ErrorHandler.
        /// </summary>
        private void UpgradeButtonClickAsync(object? sender, EventArgs e)
        {
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.ActivateSMSMigrationCommandAsync?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        private void NoThanksButtonClickAsync(object? sender, EventArgs e)
        {
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.ConfirmationAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        private void ChangeLanguageButtonClickAsync(object? sender, EventArgs e)
        {
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.ChangeLanguageAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        #endregion
    }
}
