/*
 * Shows an SMS security subscription offer over a looping full-screen video and keeps the screen
 * in step with its view model. The base class's video support is wired up by setting its
 * VideoView, ChangeLanguageButton and VideoBusySpinner properties in FindControls. After that,
 * OnViewModelPropertyChanged routes each change to one refresh: new video details start playback
 * and relabel the language button, a new Subscription rebuilds the texts, button visibility and
 * features list, and IsBusy toggles the subscribe button's spinner. Button clicks run view-model
 * commands without awaiting them. In the sign-up wizard flow a skip link replaces the toolbar.
 */
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Subscriptions;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Buttons;
using Android.App;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules;
using System;

namespace BelteZo.Droid.Core.Subscriptions
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class SecuritySMSSubscriptionActivity : FullScreenVideoActivity<SecuritySMSSubscriptionViewModel>
	{
		#region Fields

		private FrameLayout _videoContainerLayout;
		private TextView _changeLanguageTextView;
		private TextView _titleTextView;
		private TextView _subTitleTextView;
		private RecyclerView _featuresRecyclerView;
		private TextView _skipTextView;
		private ButtonWithSpinner _subscribeButton;
		private ButtonWithSpinner _unsubscribeButton;

		private TextView _statusTextView;
		private C3Toolbar _toolbar;

		/// <summary>
		/// Replaced by a new instance on every Subscription change rather than updated in place.
		/// </summary>
		private SMSSubscriptionFeaturesAdapter _featuresAdapter;

		#endregion

		#region Properties

		protected override int StatusBarColorResourceId => Resource.Color.colorWhite;

		protected override int BackgroundColorResourceId => Resource.Color.colorWhite;

		/// <summary>
		/// Reuses the shared full-screen video layout, so every view lookup below must exist in
		/// that layout or it returns null.
		/// </summary>
		protected override int LayoutId => Resource.Layout.FullScreenVideoActivity;

		#endregion

		#region Event Handlers

		/// <summary>
		/// Runs the base completion handling first, then restarts playback, so the video repeats
		/// for as long as the screen stays open.
		/// </summary>
		public override void OnCompletion(MediaPlayer mp)
		{
			base.OnCompletion(mp);
			LoopVideo();
		}

		#endregion

		#region Methods

		/// <summary>
		/// VideoView, ChangeLanguageButton and VideoBusySpinner are inherited properties; assigning
		/// them here is what lets the base video logic play, relabel and show busy state.
		/// </summary>
		protected override void FindControls()
		{
			base.FindControls();

			_videoContainerLayout = FindViewById<FrameLayout>(Resource.Id.videoContainerLayout);
			VideoView = FindViewById<VideoViewEx>(Resource.Id.videoView);
			ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.changeVideoLanguage);
			_titleTextView = FindViewById<TextView>(Resource.Id.title);
			_subTitleTextView = FindViewById<TextView>(Resource.Id.subTitle);
			_featuresRecyclerView = FindViewById<RecyclerView>(Resource.Id.features_RecyclerView);
			_skipTextView = FindViewById<TextView>(Resource.Id.skipContainer);
			_subscribeButton = FindViewById<ButtonWithSpinner>(Resource.Id.login_Button);
			_unsubscribeButton = FindViewById<ButtonWithSpinner>(Resource.Id.unsubscribe_Button);
			_statusTextView = FindViewById<TextView>(Resource.Id.statusTextView);
			_toolbar = FindViewById<C3Toolbar>(Resource.Id.toolbar);
			VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.ad_video_activity_progress_bar);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			if (_subscribeButton != null)
				UIHelpers.SetText(_subscribeButton, LocalizationHelpers.GetString("CTA_Subscribe"));

			if (_skipTextView != null)
				UIHelpers.SetText(_skipTextView, LocalizationHelpers.GetString("CreateAccount_Email_Skip"));

			UIHelpers.SetText(_unsubscribeButton, LocalizationHelpers.GetString("CTA_Unsubscribe"));
			UIHelpers.SetText(_statusTextView, LocalizationHelpers.GetString("Active"));
			// White text on the language button, which sits over the video rather than the white
			// background.
			ChangeLanguageButton.SetStyleProperty(ButtonStyleProperty.TextColor, Resource.Color.colorWhite);

			if (VideoView != null)
				UIHelpers.SetVisible(VideoView, true, false);

			// Keeps the video surface below the window's other views, so the title, features and
			// buttons stay drawn on top of it.
			VideoView?.SetZOrderOnTop(false);

			// Starts from the None status until a video URL arrives through VideoDetails.
			UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);

			SetupFeaturesRecyclerView();

			// For example, WizardFlow "SignUp" shows the skip link and hides the toolbar; any
			// other value, including null, does the reverse.
			var isSignUp = NavigationServiceParameters.WizardFlow == "SignUp";

			UIHelpers.SetVisible(_skipTextView, isSignUp, false);
			UIHelpers.SetVisible(_toolbar, !isSignUp, false);
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Clears the fullscreen flag after every resume, including after the base resume
			// handling, so the white status bar stays visible.
			Window.ClearFlags(WindowManagerFlags.Fullscreen);
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			switch (propertyName)
			{
				// The when guard means a change to null VideoDetails matches no case, leaving the
				// current video playing.
				case nameof(FullScreenVideoViewModelBase.VideoDetails) when ViewModel?.VideoDetails != null:
					{
						PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);
						UpdateChangeLanguageTextView();
						break;
					}
				case nameof(SecuritySMSSubscriptionViewModel.Subscription):
					{
						UpdateSubscriptionDetails();
						UpdateFeaturesRecyclerView();
						break;
					}
				case nameof(SecuritySMSSubscriptionViewModel.IsBusy):
					{
						UpdateProgressBar();
						break;
					}
			}
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			UIHelpers.BindClick(_subscribeButton, SubscribeButtonClick);
			UIHelpers.BindClick(_unsubscribeButton, UnsubscribeButtonClick);
			UIHelpers.BindClick(_skipTextView, SkipButtonClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			UIHelpers.UnbindClick(_subscribeButton, SubscribeButtonClick);
			UIHelpers.UnbindClick(_unsubscribeButton, UnsubscribeButtonClick);
			UIHelpers.UnbindClick(_skipTextView, SkipButtonClick);

			base.UnsubscribeFromViewEvents();
		}

		/// <summary>
		/// Language switches are ignored while the view model is busy; a missing view model counts
		/// as not busy. After the base switch, the button label is refreshed.
		/// </summary>
		protected override void ChangeVideoLanguage(object sender, EventArgs e)
		{
			var isBusy = ViewModel?.IsBusy ?? false;

			if (isBusy)
				return;

			base.ChangeVideoLanguage(sender, e);

			UpdateChangeLanguageTextView();
		}

		private void UpdateProgressBar()
		{
			// Passes a nullable flag, which is null when there is no view model.
			_subscribeButton?.SetIsBusy(ViewModel?.IsBusy);
		}

		/// <summary>
		/// The subtitle fills the localized format with the fee and its iteration, for example fee
		/// 10 and iteration "Monthly". Neither flag set shows only subscribe; active alone shows
		/// the status text and unsubscribe; active in the parent hides both buttons.
		/// </summary>
		private void UpdateSubscriptionDetails()
		{
			if (ViewModel == null || ViewModel.Subscription == null)
				return;

			UIHelpers.SetText(_titleTextView, ViewModel.Subscription.Title);
			UIHelpers.SetText(_subTitleTextView, string.Format(LocalizationHelpers.GetString("Subscription_Security_SMS_SubTitle"),
				ViewModel.Subscription.Fee.ToString(), ViewModel.Subscription.FeeIteration?.ToString()));

			var subscription = ViewModel.Subscription;
			var isActive = subscription?.IsActive ?? false;
			var isActiveInParent = subscription?.IsActiveInParent ?? false;
			var showSubscribeButton = subscription != null && !isActive && !isActiveInParent;

			UIHelpers.SetVisible(_subscribeButton, showSubscribeButton, false);
			UIHelpers.SetText(_subscribeButton, LocalizationHelpers.GetString("CTA_Subscribe"));

			// Status follows IsActive alone, so it still shows when the subscription is also
			// active in the parent.
			UIHelpers.SetVisible(_statusTextView, subscription.IsActive, false);
			var showUnSubscribeButton = subscription != null && isActive && !isActiveInParent;
			UIHelpers.SetVisible(_unsubscribeButton, showUnSubscribeButton, false);
		}

		private void SetupFeaturesRecyclerView()
		{
			if (_featuresRecyclerView == null)
				return;

			// A RecyclerView lays out no items without a layout manager; it is set once here while
			// adapters are swapped later.
			var linearLayoutManager = new LinearLayoutManager(this);

			_featuresRecyclerView.SetLayoutManager(linearLayoutManager);
		}

		private void UpdateFeaturesRecyclerView()
		{
			if (_featuresRecyclerView == null)
				return;

			_featuresAdapter = new SMSSubscriptionFeaturesAdapter(this);
			// A null Features list is passed to the adapter as is.
			_featuresAdapter.SetData(ViewModel?.Subscription?.Features);

			_featuresRecyclerView.SetAdapter(_featuresAdapter);
		}
		#endregion

		#region Event Handlers

		private void SkipButtonClick(object sender, EventArgs e)
		{
			// The command's task goes to FireAndForgetSafeAsync with the view model's
			// ErrorHandler, so the click handler returns without awaiting.
			ViewModel?.SkipAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		private void UnsubscribeButtonClick(object sender, EventArgs e)
		{
			// Unsubscribing uses the same command as subscribing, with false as its argument.
			ViewModel?.SubscribeAsyncCommand?.ExecuteAsync(false).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		private void SubscribeButtonClick(object sender, EventArgs e)
		{
			ViewModel?.SubscribeAsyncCommand?.ExecuteAsync(true).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}
		private void UpdateChangeLanguageTextView()
		{
			var currentLanguage = ViewModel?.VideoDetails?.LanguageCode;

			if (string.IsNullOrWhiteSpace(currentLanguage) || ChangeLanguageButton == null)
				return;

			// The label offers the other language: code "en" gets the switch-to-Hindi text, and
			// any other non-blank code gets switch-to-English.
			var text = currentLanguage.Equals("en")
				? LocalizationHelpers.GetString("ILOE_Video_SwitchToHindi")
				: LocalizationHelpers.GetString("ILOE_Video_SwitchToEnglish");

			UIHelpers.SetText(ChangeLanguageButton, text);
		}
		#endregion
	}
}
