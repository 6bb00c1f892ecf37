/*
 * Sets up the portrait device-binding video screen on top of the shared full-screen video
 * activity. It fills the base class's protected view properties from its own layout, styles them
 * (white back and replay icons, accent-coloured language button, semi-opaque black replay overlay)
 * and starts from the None status. When the view model reports new VideoDetails, it plays that URL
 * automatically. A replay runs the base replay and then starts the view model's replay command
 * without waiting for it.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Core.Modules.DeviceBinding;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using Android.Graphics;
using Android.Views;
using Google.Android.Material.ProgressIndicator;
using Android.Runtime;

namespace BelteZo.Droid.Core.DeviceBinding
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class DeviceBindingVideoHelperActivity : FullScreenVideoActivity<DeviceBindingVideoHelperViewModel>
	{
		protected override int LayoutId => Resource.Layout.layout_activity_video_helper;
		protected override int StatusBarColorResourceId => Resource.Color.void_next_screen_color;
		protected override int BackgroundColorResourceId => Resource.Color.void_next_screen_color;

		protected override void FindControls()
		{
			base.FindControls();

			// These properties are read by FullScreenVideoActivity for playback, progress, replay
			// and language switching; most of its uses skip a view that is left null.
			BackButton = FindViewById<AppCompatImageView>(Resource.Id.activity_deviceBinding_video_helper_back_btn);
			VideoView = FindViewById<VideoViewEx>(Resource.Id.activity_deviceBinding_video_helper_video);
			VideoProgressBar = FindViewById<LinearProgressIndicator>(Resource.Id.activity_deviceBinding_video_helper_progress);
			ReplayBackgroundConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.activity_deviceBinding_video_helper_overlay);
			ReplayButton = FindViewById<AppCompatImageView>(Resource.Id.activity_deviceBinding_video_helper_replay);
			ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.activity_deviceBinding_video_helper_change_language);
			VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.activity_deviceBinding_video_helper_spinner);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			if (BackButton != null)
			{
				ImageViewCompat.SetImageTintList(BackButton, ColorStateList.ValueOf(Color.White));
			}

			UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("Understood"));
			
			ChangeLanguageButton?.SetStyleProperty(Models.Buttons.ButtonStyleProperty.TextColor, Resource.Color.accent_color);
			UIHelpers.SetText(ChangeLanguageButton, LocalizationHelpers.GetString("ML_ChangeLanguage"));

			if (ReplayBackgroundConstraintLayout != null)
			{
				// The alpha dims the overlay for good, but the black colour is only applied by the
				// base class when the status becomes Finished; Playing resets the overlay to
				// transparent.
				ReplayBackgroundConstraintLayout.Alpha = 0.85f;
				ReplayLayoutBackgroundColor = Color.Black;
			}
			
			if (ReplayButton != null)
			{
				ImageViewCompat.SetImageTintList(ReplayButton, ColorStateList.ValueOf(Color.White));
			}

			UIHelpers.SetVisible(VideoView, true);
			// Keeps the video surface from being drawn above the window, so the overlay, replay
			// button and spinner stay visible over it.
			VideoView?.SetZOrderOnTop(false);
			// None is one of the two statuses from which PlayVideoFromUrl will prepare a URL.
			UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// The base call handles CanContinue; a new VideoDetails value plays its URL, which
			// PlayVideoFromUrl only prepares when the status is None or Finished.
			if(propertyName == nameof(DeviceBindingVideoHelperViewModel.VideoDetails))
			{
                if(ViewModel?.VideoDetails != null)
				{
                    PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);
                }
			}
		}

		protected override void ReplayVideo(object sender, EventArgs e)
		{
			base.ReplayVideo(sender, e);

			// The base replay has already re-prepared the current URL; the command is fired and
			// forgotten, so the click handler returns at once.
			IAsyncCommand replayCommand = ViewModel?.ReplayVideoAsyncCommand;

			if (replayCommand != null)
				TaskUtilities.FireAndForgetSafeAsync(replayCommand.ExecuteAsync());
		}
	}
}
