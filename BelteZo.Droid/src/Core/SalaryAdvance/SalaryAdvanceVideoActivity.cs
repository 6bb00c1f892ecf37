/*
 * Plays the salary advance video full screen on top of FullScreenVideoActivity. It looks up the
 * video, back, replay, language, progress and spinner controls into the base's properties, then
 * restyles them white on black. Playback waits for the view model's VideoDetails: each non-null
 * update plays its URL and refreshes the language button label, while CanContinue drives the
 * continue button's Enabled state. Changing language and replaying defer to the base handlers; the
 * first refreshes the label afterwards, and the second logs a monitoring event beforehand.
 */
using AndroidX.Core.Widget;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;
using Google.Android.Material.ProgressIndicator;
using BelteZo.Base.Monitoring;
using BelteZo.Core.Modules;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Buttons;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    [Activity(ScreenOrientation = ScreenOrientation.Landscape)]
    public class SalaryAdvanceVideoActivity : FullScreenVideoActivity<SalaryAdvanceVideoViewModel>
    {
        protected override int LayoutId => Resource.Layout.salary_advance_video;
              
        protected override int StatusBarColorResourceId => Resource.Color.black;
        protected override int BackgroundColorResourceId => Resource.Color.black;


        protected override void SetupControls()
        {
            base.SetupControls();
           
            if (BackButton != null)
            {
                ImageViewCompat.SetImageTintList(BackButton, ColorStateList.ValueOf(Color.White));
            }

            if (ContinueButton != null)
            {
                ContinueButton.SetText(LocalizationHelpers.GetString("SalaryAdvance_CheckResult_Approved_CTA"));
            }
                        
            // There is no null check here, unlike the controls around it, so the layout must
            // contain changeLanguageButton.
            ChangeLanguageButton.SetStyleProperty(ButtonStyleProperty.TextColor, Resource.Color.green);
            
            if (ReplayBackgroundConstraintLayout != null)
            {
                ReplayBackgroundConstraintLayout.Alpha = 0.85f;
                // The replay overlay is drawn at 0.85 opacity, with the base's
                // ReplayLayoutBackgroundColor set to black.
                ReplayLayoutBackgroundColor = Color.Black;
            }
            
            if (ReplayButton != null)
            {
                ImageViewCompat.SetImageTintList(ReplayButton, ColorStateList.ValueOf(Color.White));
            }

            // videoview is visible to avoid delay when setting video
            VideoView?.SetVisible(true, false);
            VideoView?.SetZOrderOnTop(false);
            // The player status is reset to None before any VideoDetails arrive. Playback begins
            // only in OnViewModelPropertyChanged.
            UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);
        }
        
        protected override void FindControls()
        {
            base.FindControls();
            // These assign properties declared by the base. Because base.FindControls runs first,
            // these assignments are the last ones made here.
            VideoView = FindViewById<VideoViewEx>(Resource.Id.videoView);
            BackButton = FindViewById<AppCompatImageView>(Resource.Id.backButton);

            VideoProgressBar = FindViewById<LinearProgressIndicator>(Resource.Id.videoLinearProgressIndicator);
            ReplayBackgroundConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.replayBackgroundConstraintLayout);
            ReplayButton = FindViewById<AppCompatImageView>(Resource.Id.replayButton);
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.changeLanguageButton);
            VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.video_busy_spinner);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(ViewModel.VideoDetails):
                    // A notification with null VideoDetails does nothing and leaves the current
                    // video as it is.
                    if (ViewModel?.VideoDetails != null)
                    {
                        // load and play video only when video details are ready
                        PlayVideoFromUrl(ViewModel?.VideoDetails?.Url);
						UpdateChangeLanguageTextView();
					}

                    break;
                case nameof(ViewModel.CanContinue):
                    if (ContinueButton != null)
                    {
                        // Enabled follows CanContinue directly, and ViewModel is read here without
                        // a null check.
                        ContinueButton.Enabled = ViewModel.CanContinue;
                    }

                    break;
            }
        }
		
		protected override void ChangeVideoLanguage(object sender, System.EventArgs e)
		{
            base.ChangeVideoLanguage(sender, e);
			// The label is refreshed after the base switches language, so it reflects VideoDetails
			// at that point.
			UpdateChangeLanguageTextView();
		}

		protected override void ReplayVideo(object sender, System.EventArgs e)
		{
            // The event is logged before the base restarts playback.
            MonitoringHelpers.LogEvent("SA_video_replay");
            base.ReplayVideo(sender, e);
		}
        
        private void UpdateChangeLanguageTextView()
		{
			var languageCode = ViewModel?.VideoDetails?.LanguageCode;
			// The label is left unchanged when the language code is empty or whitespace, or when
			// the button is missing. The label text is fixed and does not contain the code.
			if (string.IsNullOrWhiteSpace(languageCode) || ChangeLanguageButton == null)
			{
				return;
			}

			ChangeLanguageButton.SetText(LocalizationHelpers.GetString("ML_ChangeLanguage"));
		}
    }
}
