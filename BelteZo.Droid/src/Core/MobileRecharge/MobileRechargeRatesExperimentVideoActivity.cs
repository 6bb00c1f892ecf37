/*
 * Plays a rates-experiment video on a portrait, black-backed screen, with continue and skip
 * buttons that follow the view model. SetupControls hides the back and skip buttons at first and
 * tints the replay icon white. When the view model raises CanContinue, the continue button's
 * enabled state and the skip button's visibility and enabled state all follow that flag together.
 * A non-null VideoDetails starts playback of its URL. Continue runs the explore-packages command
 * and skip runs the skip command, both unawaited and with failures passed to the view model's
 * error handler.
 */
using Android.App;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Widget;


using System;

using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;


using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MobileRecharge
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MobileRechargeRatesExperimentVideoActivity : FullScreenVideoActivity<RatesExperimentLoginVideoViewModel>
	{
		private ButtonWithSpinner _skipVideoButton;

		protected override int StatusBarColorResourceId => Resource.Color.black;
		protected override int BackgroundColorResourceId => Resource.Color.black;
		protected override int LayoutId => Resource.Layout.mobile_recharge_rates_experiment_video_activity;

		protected override void FindControls()
		{
			base.FindControls();

			// BackButton, ReplayButton and ContinueButton are inherited properties, set here from
			// this layout.
			BackButton = FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.backButton);
			ReplayButton = FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.replayButton);
			VideoView = FindViewById<VideoViewEx>(Resource.Id.videoView);
			ContinueButton = FindViewById<ButtonWithSpinner>(Resource.Id.continueButton);
			VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.progressBar);
			_skipVideoButton = FindViewById<ButtonWithSpinner>(Resource.Id.skipButton);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			ContinueButton?.SetText(LocalizationHelpers.GetString("MobileRecharge_RatesExperiment_VideoCTA"));
			_skipVideoButton?.SetText(LocalizationHelpers.GetString("CreateAccount_Email_Skip"));
	
			_skipVideoButton?.SetStyleProperty(Models.Buttons.ButtonStyleProperty.NormalButtonTextColor, Resource.Color.primary_text);
			_skipVideoButton?.SetStyleProperty(Models.Buttons.ButtonStyleProperty.DisableButtonTextColor, Resource.Color.primary_text);

			VideoView?.SetVisible(true);

			if (VideoView is Android.Views.SurfaceView sv)
			{
				sv.SetZOrderOnTop(false);
			}

			UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);

			// These two calls have no null check, unlike those above, so the layout must contain
			// both views.
			BackButton.SetVisible(false);
			_skipVideoButton.SetVisible(false);

			if (ReplayButton is not null)
			{
				// The single-colour tint list makes the replay icon white in every state.
				ImageViewCompat.SetImageTintList(ReplayButton, ColorStateList.ValueOf(Android.Graphics.Color.White));
			}
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			ContinueButton?.BindClick(ExecuteContinueButtonClickAsync);
			// The skip button is bound without a null check, so it must exist in the layout.
			_skipVideoButton.BindClick(ExecuteSkipButtonClickAsync);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			_skipVideoButton.UnbindClick(ExecuteSkipButtonClickAsync);
			ContinueButton?.UnbindClick(ExecuteContinueButtonClickAsync);

			base.UnsubscribeFromViewEvents();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			switch (propertyName)
			{
				case nameof(ViewModel.VideoDetails):
					if (ViewModel?.VideoDetails is not null)
					{
						// Unlike the auto-renewal screen, this passes a null or blank URL to
						// PlayVideoFromUrl as it is.
						PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);
					}

					break;
				case nameof(ViewModel.CanContinue):
					UpdateButtons();
					break;
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
			Window.ClearFlags(WindowManagerFlags.Fullscreen);
		}

		void UpdateButtons()
		{
			// This is reached only from a CanContinue change, so ViewModel is read here without a
			// null check.
			ContinueButton?.SetEnabled(ViewModel.CanContinue);
			_skipVideoButton?.SetVisible(ViewModel.CanContinue);
			_skipVideoButton?.SetEnabled(ViewModel.CanContinue);
		}

		void ExecuteSkipButtonClickAsync(object sender, EventArgs e)
		{
			ViewModel?.SkipButtonAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		void ExecuteContinueButtonClickAsync(object sender, EventArgs e)
		{
			ViewModel?.ExplorePackagesAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}
	}
}
