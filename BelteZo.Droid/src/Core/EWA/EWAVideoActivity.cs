/*
 * Shows the EWA explainer video full screen on a cerulean background, relying on
 * FullScreenVideoActivity for playback, replay and language switching. FindControls assigns this
 * layout's views to the base class's control properties. SetupControls tints them white and resets
 * the player status. Playback starts when the view model publishes VideoDetails. The language
 * button's label is refreshed then and after each language change, offering the language not
 * currently playing. The continue button's enabled state follows CanContinue.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Widget;
using AndroidX.ConstraintLayout.Widget;
using Google.Android.Material.ProgressIndicator;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules;
using BelteZo.Core.Modules.EWA;
using System;
using Android.Media;
using Android.Runtime;
using Xamarin.Essentials;
using Android.Webkit;
using Android.Views.Animations;
using Android.Content;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Buttons;
using BelteZo.Base.ViewModels;
using Android.Animation;
using Android.Widget;
using Object = Java.Lang.Object;

namespace BelteZo.Droid.Core.EWA
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EWAVideoActivity : FullScreenVideoActivity<EWAVideoViewModel>
    {
        protected override int LayoutId => Resource.Layout.ewa_whats_your_progress_video;
        protected override int StatusBarColorResourceId => Resource.Color.cerulean;
        protected override int BackgroundColorResourceId => Resource.Color.cerulean;

        protected override void SetupControls()
        {
            base.SetupControls();

            if (BackButton != null)
            {
                // Tints the back arrow white against the cerulean background.
                ImageViewCompat.SetImageTintList(BackButton, Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.White));
            }

            ContinueButton?.SetText(LocalizationHelpers.GetString("SalaryAdvance_CheckResult_Approved_CTA"));
            ChangeLanguageButton.SetStyleProperty(ButtonStyleProperty.NormalLineColorResourceId, Resource.Color.brightGray);

            if (ReplayBackgroundConstraintLayout != null)
            {
                // The replay overlay is drawn black at 85% opacity.
                ReplayBackgroundConstraintLayout.Alpha = 0.85f;
                ReplayLayoutBackgroundColor = Android.Graphics.Color.Black;
            }

            if (ReplayButton != null)
            {
                ImageViewCompat.SetImageTintList(ReplayButton, Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.White));
            }

            VideoView?.SetVisible(true, false);
            // Keeps the video surface out of the top layer so that overlays such as the replay
            // layout can draw above it.
            VideoView?.SetZOrderOnTop(false);
            // Starts from the None status before any video is loaded.
            UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);
        }

        protected override void FindControls()
        {
            base.FindControls();

            // These are properties of the base activity; assigning them here gives its playback
            // code this layout's views.
            VideoView = FindViewById<VideoViewEx>(Resource.Id.profile_video_video_view);
            BackButton = FindViewById<AppCompatImageView>(Resource.Id.btn_back);
            VideoProgressBar = FindViewById<LinearProgressIndicator>(Resource.Id.profile_video_progress);
            ReplayBackgroundConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.replay_background_constraintlayout);
            ReplayButton = FindViewById<AppCompatImageView>(Resource.Id.image_view_replay_btn);
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.button_change_language);
            VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.profile_video_busy_spinner);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            
            if (propertyName == nameof(FullScreenVideoViewModelBase.VideoDetails))
            {
                // A null VideoDetails is ignored. Otherwise the URL is played with the second
                // argument true, and the language label is updated for the new video.
                if (ViewModel?.VideoDetails != null)
                {
                    PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);
                    UpdateChangeLanguageTextView();
                }
            }
            else if (propertyName == nameof(ViewModelBase.CanContinue))
            {
                if (ContinueButton != null)
                {
                    // Copies the view model's CanContinue to the button each time it changes.
                    ContinueButton.Enabled = ViewModel.CanContinue;
                }
            }
        }
        protected override void ChangeVideoLanguage(object sender, EventArgs e)
        {
            // The label is refreshed after the base switch so that it reflects the newly selected
            // language.
            base.ChangeVideoLanguage(sender, e);
            UpdateChangeLanguageTextView();
        }

        protected override void ReplayVideo(object sender, EventArgs e)
        {
            // The replay is logged before the base class restarts playback.
            MonitoringHelpers.LogEvent("EWA_video_replay", null);
            base.ReplayVideo(sender, e);
        }

        private void UpdateChangeLanguageTextView()
        {
            var currentLanguage = ViewModel?.VideoDetails?.LanguageCode;
            if (!string.IsNullOrWhiteSpace(currentLanguage) && ChangeLanguageButton != null)
            {
                // A code that EqualsCI matches to "en" offers Hindi; any other non-blank code
                // offers English. A blank or missing code leaves the label unchanged.
                var changeToNewLanguage = currentLanguage.EqualsCI("en") ? LocalizationHelpers.GetString("ILOE_Video_SwitchToHindi") : LocalizationHelpers.GetString("ILOE_Video_SwitchToEnglish");
                ChangeLanguageButton.SetText(changeToNewLanguage);
            }
        }
    }
}
