/*
 * Full-screen help video for the new-password flow, built on FullScreenVideoActivity. FindControls
 * assigns the base class's view properties from this layout. SetupControls styles them with white
 * icons, a black replay overlay and the "Understood" continue label, then resets the player status
 * to None. When the view model supplies VideoDetails, the video plays from its URL and the
 * language button's label is refreshed; switching language refreshes the label again. Continue
 * behaves like going back.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Widget;
using Android.Content.Res;
using Android.Graphics;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core;
using BelteZo.Core.Modules;
using BelteZo.Droid.Controls;
using BelteZo.Localization;
using static BelteZo.Droid.Helpers.UIHelpers;

namespace BelteZo.Droid.Core.Password
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class NewPasswordHelpVideoActivity : FullScreenVideoActivity<NewPasswordHelpVideoViewModel>
    {
        #region Properties

        protected override int LayoutId => Resource.Layout.new_password_help_video_activity;
        protected override int StatusBarColorResourceId => Resource.Color.onboarding_step3_background;
        protected override int BackgroundColorResourceId => Resource.Color.onboarding_step3_background;

        #endregion

        #region FullscreenVideoActivity Members

        protected override void SetupControls()
        {
            base.SetupControls();

            if (BackButton != null)
            {
                // ColorStateList.ValueOf applies the same white tint in every view state.
                ImageViewCompat.SetImageTintList(BackButton, ColorStateList.ValueOf(Color.White));
            }

            ContinueButton?.SetText(LocalizationHelpers.GetString("Understood"));
            ChangeLanguageButton.SetStyleProperty(BelteZo.Models.Buttons.ButtonStyleProperty.TextAppearance, Resource.Style.BelteZo_LineButtonWithSpinner);

            if (ReplayBackgroundConstraintLayout != null)
            {
                // The overlay layout's alpha is set to 0.85, and black is passed as
                // ReplayLayoutBackgroundColor.
                ReplayBackgroundConstraintLayout.Alpha = 0.85f;
                ReplayLayoutBackgroundColor = Color.Black;
            }

            if (ReplayButton != null)
            {
                ImageViewCompat.SetImageTintList(ReplayButton, ColorStateList.ValueOf(Color.White));
            }

            VideoView?.SetVisible(true);
            // SetZOrderOnTop(false) keeps the video surface below the window, so views drawn in
            // the layout can appear over it.
            VideoView?.SetZOrderOnTop(false);

            // Resets the player state before any video details have arrived.
            UpdateVideoPlayerStatus(Controls.C3VideoPlayerStatus.None);
        }

        protected override void FindControls()
        {
            base.FindControls();

            // The base class declares these properties; they are assigned here because the view
            // ids belong to this activity's layout.
            VideoView = FindViewById<VideoViewEx>(Resource.Id.video_view);
            BackButton = FindViewById<AppCompatImageView>(Resource.Id.back_button);
            VideoProgressBar = FindViewById<Google.Android.Material.ProgressIndicator.LinearProgressIndicator>(Resource.Id.video_progress_bar);

            ReplayBackgroundConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.replay_background_constraint_layout);
            ReplayButton = FindViewById<AppCompatImageView>(Resource.Id.replay_button);
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.change_language_button);
            VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.video_busy_spinner);
        }
        
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(FullScreenVideoViewModelBase.VideoDetails):
                    // Skips playback and the label update when VideoDetails is set back to null.
                    if (ViewModel?.VideoDetails != null)
                    {
                        PlayVideoFromUrl(ViewModel?.VideoDetails?.Url);
                        UpdateChangeLanguageTextView();
                    }
                    break;
                case nameof(BelteZo.Base.ViewModels.ViewModelBase.CanContinue):
                    if (ContinueButton != null)
                    {
                        // The continue button follows CanContinue on every change of that
                        // property.
                        ContinueButton.Enabled = ViewModel.CanContinue;
                    }
                    break;
            }
        }

        protected override void ChangeVideoLanguage(object sender, System.EventArgs e)
        {
            base.ChangeVideoLanguage(sender, e);
            // The label is refreshed after the base handler runs, so it reads LanguageCode as that
            // handler left it.
            UpdateChangeLanguageTextView();
        }

        protected override void ReplayVideo(object sender, System.EventArgs e)
        {
            // The replay event is logged before the base replay runs.
            MonitoringHelpers.LogEvent("Password_video_replay");
            base.ReplayVideo(sender, e);
        }

        void UpdateChangeLanguageTextView()
        {
            var videoLanguageCode = ViewModel?.VideoDetails?.LanguageCode;
            // A missing language code or button leaves the current label unchanged.
            if (string.IsNullOrWhiteSpace(videoLanguageCode) || ChangeLanguageButton == null)
            {
                return;
            }

            // Only "en", in any letter case, offers the Hindi option; every other code offers
            // English.
            var languageString = videoLanguageCode.EqualsCI("en") ? LocalizationHelpers.GetString("ILOE_Video_SwitchToHindi") : LocalizationHelpers.GetString("ILOE_Video_SwitchToEnglish");
            ChangeLanguageButton.SetText(languageString);
        }

        /// <summary>
        /// Continue reuses back navigation instead of moving forward.
        /// </summary>
        protected override void OnContinue() => OnGoBack();

        #endregion
    }
}
