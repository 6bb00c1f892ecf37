/*
 * Plays a video on a portrait screen and shows the auto-renewal amount, the frequency and the next
 * renewal date beneath it. Buttons let the user activate, cancel or switch the video's language.
 * SetupControls gives every view its initial localized text. When the view model raises
 * TransactionDetails, the real values are filled in. A new VideoDetails starts playback and
 * relabels the language button. Playback loops on completion, and the activate and cancel commands
 * run unawaited, with failures going to the view model's error handler.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Media;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Widget;

using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MobileRecharge
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MobileRechargeAutoRenewalVideoActivity : FullScreenVideoActivity<MobileRechargeAutoRenewalVideoViewModel>
	{
		ButtonWithSpinner _cancelButton;
		ButtonWithSpinner _activateButton;
		ButtonWithSpinner _changeLanguageButton;

		TextView _amountTitleTextView;
		TextView _amountTextView;
		TextView _amountFrequencyTextView;
		TextView _dateTitleTextView;
		TextView _dateAndMonthTextView;
		TextView _dateYearTextView;
		TextView _titleTextView;

		protected override int LayoutId => Resource.Layout.mobile_recharge_auto_renewal_activity;
		protected override int StatusBarColorResourceId => Resource.Color.black;

		protected override void FindControls()
		{
			base.FindControls();

			_cancelButton = FindViewById<ButtonWithSpinner>(Resource.Id.buttonCancel);
			_activateButton = FindViewById<ButtonWithSpinner>(Resource.Id.buttonActivate);
			_changeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.button_change_language);

			_amountTitleTextView = FindViewById<TextView>(Resource.Id.amount_title);
			_amountTextView = FindViewById<TextView>(Resource.Id.amount);
			_amountFrequencyTextView = FindViewById<TextView>(Resource.Id.amount_frequency);
			_dateTitleTextView = FindViewById<TextView>(Resource.Id.date_title);
			_dateAndMonthTextView = FindViewById<TextView>(Resource.Id.date_and_month);
			_dateYearTextView = FindViewById<TextView>(Resource.Id.date_year);
			_titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
			// VideoView and VideoBusySpinner are inherited properties; they are set here from this
			// layout.
			VideoView = FindViewById<VideoViewEx>(Resource.Id.videoView);
			VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.progressBar);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			_cancelButton.SetText(LocalizationHelpers.GetString("MR_AutoRenewal_Video_Sec_CTA_Copy"));
			_activateButton.SetText(LocalizationHelpers.GetString("MR_AutoRenewal_Video_CTA_Copy"));
			_changeLanguageButton.SetText(LocalizationHelpers.GetString("PlayInHindi"));

			_amountTitleTextView.SetText(LocalizationHelpers.GetString("MR_AutoRenewal_Video_Amount_Title"));
			_amountTextView.SetText(LocalizationHelpers.GetString("MR_AutoRenewal_Video_Amount_Value"));
			_amountFrequencyTextView.SetText(LocalizationHelpers.GetString("MR_AutoRenewal_Video_Amount_Duration"));
			_dateTitleTextView.SetText(LocalizationHelpers.GetString("MR_AutoRenewal_Video_Next_Renewal_Date"));
			// Both date views are overwritten by UpdateRenewalDetails once TransactionDetails
			// changes.
			_dateAndMonthTextView.SetText(LocalizationHelpers.GetString("PlayInHindi"));
			_dateYearTextView.SetText(LocalizationHelpers.GetString("PlayInHindi"));
			_titleTextView.SetText(LocalizationHelpers.GetString("MR_AutoRenewal_Video_Title"));

			_changeLanguageButton?.SetStyleProperty(Models.Buttons.ButtonStyleProperty.NormalButtonBorderColor, Resource.Color.primary_active_text);

			VideoView?.SetVisible(true);

			// SetZOrderOnTop exists only on SurfaceView. Passing false keeps the video surface
			// behind the window, so the text and buttons drawn over it stay visible.
			if (VideoView is Android.Views.SurfaceView sv)
			{
				sv.SetZOrderOnTop(false);
			}

			// Starts the inherited player state at None before any video has been requested.
			UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);
		}

		public override void OnCompletion(MediaPlayer mp)
		{
			base.OnCompletion(mp);
			// LoopVideo runs after each completion the base class handles, so the video repeats
			// while the screen is open.
			LoopVideo();
		}

		protected override void OnResume()
		{
			base.OnResume();
			// This runs after base.OnResume, so the fullscreen flag is cleared last and the status
			// bar stays visible in the black colour set above.
			Window.ClearFlags(WindowManagerFlags.Fullscreen);
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			switch (propertyName)
			{
				case nameof(ViewModel.VideoDetails):

					if (ViewModel.VideoDetails is not null)
					{
						// A details object with a blank URL starts no playback but still updates
						// the language button.
						if (!string.IsNullOrWhiteSpace(ViewModel?.VideoDetails?.Url))
						{
							PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);
						}
						UpdateChangeLanguageTextView();
					}
					break;
				case nameof(ViewModel.TransactionDetails):
					UpdateRenewalDetails();
					break;
			}
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			_activateButton.BindClick(ActivateButtonClick);
			_cancelButton.BindClick(CancelButtonClick);
			_changeLanguageButton.BindClick(ChangeVideoLanguage);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			_activateButton.UnbindClick(ActivateButtonClick);
			_cancelButton.UnbindClick(CancelButtonClick);
			_changeLanguageButton.UnbindClick(ChangeVideoLanguage);
			base.UnsubscribeFromViewEvents();
		}

		protected override void ChangeVideoLanguage(object sender, EventArgs e)
		{
			// Taps are ignored while the view model is busy; a null view model lets the switch
			// through.
			if (ViewModel is not null && ViewModel.IsBusy) return;
			base.ChangeVideoLanguage(sender, e);			
			// Relabels the button after the base switch, so the label matches the newly chosen
			// language code.
			UpdateChangeLanguageTextView();
		}

		void CancelButtonClick(object sender, EventArgs e)
		{
			ViewModel?.CancelAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		private void ActivateButtonClick(object sender, EventArgs e)
		{
			ViewModel?.ActivateAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		void UpdateChangeLanguageTextView()
		{
			string languageCode = ViewModel?.VideoDetails?.LanguageCode;

			if (string.IsNullOrWhiteSpace(languageCode) || _changeLanguageButton is null) return;  
			// This is an exact, case-sensitive match. Only "en" offers Hindi; any other code, such
			// as "hi" or "EN", offers English.
			string videoLanguageText = languageCode.Equals("en")
				? LocalizationHelpers.GetString("ILOE_Video_SwitchToHindi")
				: LocalizationHelpers.GetString("ILOE_Video_SwitchToEnglish");
			
			UIHelpers.SetText(_changeLanguageButton, videoLanguageText);
		}

		void UpdateRenewalDetails()
		{			
			// Each value comes through a null-conditional chain, so missing details become a null
			// format argument and appear as empty text, without throwing.
			UIHelpers.SetText(_amountTextView, string.Format(LocalizationHelpers.GetString("MR_AutoRenewal_Video_Amount_Value"), ViewModel?.TransactionDetails?.AutoRenewalDetails?.TotalAmount?.Amount));
			UIHelpers.SetText(_amountFrequencyTextView, string.Format(LocalizationHelpers.GetString("MR_AutoRenewal_Video_Amount_Duration"), ViewModel?.TransactionDetails?.AutoRenewalDetails?.Validity));
			// Shows the month name and then the day; for example, a RenewalDate of 5 March 2025
			// gives "March 5" in an English culture. Missing details leave a single space, and the
			// year goes to its own view below.
			UIHelpers.SetText(_dateAndMonthTextView, ViewModel?.TransactionDetails?.AutoRenewalDetails?.RenewalDate.ToString("MMMM") + " " + ViewModel?.TransactionDetails?.AutoRenewalDetails?.RenewalDate.Day);
			UIHelpers.SetText(_dateYearTextView, ViewModel?.TransactionDetails?.AutoRenewalDetails?.RenewalDate.Year.ToString());
		}
	}
}
