using System;
using Android.App;
using Android.Content.PM;
using BelteZo.Core.Modules;
using BelteZo.Core.Modules.ILOE;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Buttons;

namespace BelteZo.Droid.Core.ILOE
{
	/// <summary>
	/// Locked to portrait so the full-screen video layout and its replay overlay keep one
	/// arrangement.
	/// </summary>
	[Activity (ScreenOrientation = ScreenOrientation.Portrait)]
	public class ILOEVideoActivity : FullScreenVideoActivity<ILOEVideoViewModel>
	{
		protected override int LayoutId => Resource.Layout.ilo_video;
		protected override int StatusBarColorResourceId => Resource.Color.iloeVideoBackgroundColor;
		protected override int BackgroundColorResourceId => Resource.Color.iloeVideoBackgroundColor;

		/// <summary>
		/// Configures UI controls after the default setup is complete, including tint colors, 
		/// text content, styling, and video playback settings.
		/// </summary>
		protected override void SetupControls ()
		{
			base .SetupControls ();

			// Controls come from the layout by id and may be missing, so each one is null-checked
			// before styling.
			if (BackButton is not null) {
				AndroidX.Core.Widget.ImageViewCompat.SetImageTintList (BackButton, Android.Content.Res.ColorStateList.ValueOf (Android.Graphics.Color.White));
			}

			ContinueButton?.SetText (LocalizationHelpers.GetString ("ILOE_Video_GetMyInsurance"));

			ChangeLanguageButton.SetStyleProperty (ButtonStyleProperty .TextColor, Resource.Color.iloeVideoSwitchTextColor);

			if (ReplayBackgroundConstraintLayout is not null) {
				ReplayBackgroundConstraintLayout .Alpha = 0.85F;
				// The replay overlay is black at 85% opacity, so the paused video frame still
				// shows faintly behind the replay button.
				ReplayLayoutBackgroundColor = Android.Graphics.Color.Black;
			}
			if (ReplayButton is not null) {
				AndroidX.Core.Widget.ImageViewCompat.SetImageTintList (ReplayButton, Android.Content.Res.ColorStateList.ValueOf (Android.Graphics.Color.White));
			}

			VideoView?.SetVisible (true, false);
			VideoView?.SetZOrderOnTop (false); // Need to set this to false so that progress bar shows on top of the video
			// Starts from the None state so the replay overlay and spinners begin hidden until
			// playback reports progress.
			UpdateVideoPlayerStatus (C3VideoPlayerStatus.None);
		}

		/// <summary>
		/// Locates and assigns references to all UI controls defined in the layout.
		/// </summary>
		protected override void FindControls ()
		{
			base .FindControls ();

			VideoView = FindViewById<VideoViewEx> (Resource.Id.videoView);
			BackButton = FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView> (Resource.Id.buttonBack);
			VideoProgressBar = FindViewById<Google.Android.Material.ProgressIndicator.LinearProgressIndicator> (Resource.Id.progressBarVideo);
			ReplayBackgroundConstraintLayout = FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout> (Resource.Id.layoutVideoPlayerReplayBackground);
			ReplayButton = FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView> (Resource.Id.imageViewReplayVideo);
			ChangeLanguageButton = FindViewById<Controls.ButtonWithSpinner> (Resource.Id.buttonChangeLanguage);
			VideoBusySpinner = FindViewById<Controls.ElriFen> (Resource.Id.progressBarVideoMain);
		}

		/// <summary>
		/// Responds to changes in the ViewModel's properties and updates the UI accordingly.
		/// </summary>
		/// <param name="propertyName">Name of view model property that has changed</param>
		protected override void OnViewModelPropertyChanged (string propertyName)
		{
			base .OnViewModelPropertyChanged (propertyName);

			// Playback starts only once video details arrive; a null value leaves the player idle
			// rather than loading an empty URL.
			if (propertyName == nameof (ViewModel .VideoDetails)) {
				if (ViewModel?.VideoDetails is not null) {
					PlayVideoFromUrl (ViewModel?.VideoDetails?.Url, true);
					// Refreshed here as well as on switch, because the details carry the language
					// code the label depends on.
					UpdateChangeLanguageTextView ();
				}
			}
		}

		/// <summary>
		/// Handles the event when the video language is changed, updating the language switch 
		/// text view and executing the base behavior.
		/// </summary>
		/// <param name="sender">Null Change Language button control</param>
		/// <param name="e">Empty Event Args</param>
		protected override void ChangeVideoLanguage (object sender , EventArgs e)
		{
			// The base call swaps the language first, so the label below reads the new code.
			base .ChangeVideoLanguage (sender , e);

			UpdateChangeLanguageTextView ();
		}

		/// <summary>
		/// Updates the label of the language switch button based on the current language code 
		/// and view model state.
		/// </summary>
		private void UpdateChangeLanguageTextView ()
		{
			var code = ViewModel?.VideoDetails?.LanguageCode;
			// With no language code there is no way to pick the opposite language, so the current
			// label is kept.
			if (string .IsNullOrWhiteSpace (code) || ChangeLanguageButton is null)
				return;

			// The button offers the other language: English shows the Hindi switch, any other code
			// shows the English switch.
			string suffix = code == "en" ?
				LocalizationHelpers .GetString ("ILOE_Video_SwitchToHindi") :
				LocalizationHelpers .GetString ("ILOE_Video_SwitchToEnglish");

			ChangeLanguageButton .SetText (suffix);
		}
	}
}
