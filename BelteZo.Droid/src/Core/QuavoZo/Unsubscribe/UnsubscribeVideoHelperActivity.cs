/*
 * A portrait, full-screen video screen for cancelling a subscription, built on
 * FullScreenVideoActivity. It assigns the shared player controls to this layout's ids and adds its
 * own do-not-cancel button. It plays the video from VideoDetails.Url once the view model supplies
 * it. The continue, change-language and do-not-cancel buttons are restyled and relabelled here.
 * The last two start view model commands through click handlers that are bound and unbound in
 * pairs.
 */
using Android.App;
using Android.Content.PM;
using BelteZo.Core.Modules.QuavoZo;
using System;
using BelteZo.Base.Utilities;
using Google.Android.Material.ProgressIndicator;
using BelteZo.Droid.Controls;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Buttons;

namespace BelteZo.Droid.Core.QuavoZo.Unsubscribe
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]

    public class UnsubscribeVideoHelperActivity : FullScreenVideoActivity<UnsubscribeVideoHelperQuavoZoViewModel>
    {
        #region Private Data Members
        private ButtonWithSpinner _doNotCancelButton;
        #endregion

        #region Properties
        protected override int LayoutId => Resource.Layout.activity_unsubscribe_cancellation_full_screen_video; 
        #endregion

        #region Protected Methods
        /// <summary>
        /// Assigns the base class's control properties from this screen's ids before calling
        /// base.FindControls.
        /// </summary>
        protected override void FindControls()
        {
            BackButton = FindViewById<AppCompatImageView>(Resource.Id.unsubscribeScreenFullScreenHelpVideoActivity_backImageButton);
            VideoView = FindViewById<VideoViewEx>(Resource.Id.unsubscribeScreenFullScreenHelpVideoActivity_helpVideoVideoView);
            VideoProgressBar = FindViewById<LinearProgressIndicator>(Resource.Id.unsubscribeScreenFullScreenHelpVideoActivity_busyIndicator);
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.unsubscribeScreenFullScreenHelpVideoActivity_changeLanguageButtonWithSpinner);
            ContinueButton = FindViewById<ButtonWithSpinner>(Resource.Id.unsubscribeScreenFullScreenHelpVideoActivity_continueButton);
            VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.unsubscribeScreenFullScreenHelpVideoActivity_videoBusyImageView);
            ReplayButton = FindViewById<AppCompatImageView>(Resource.Id.unsubscribeScreenFullScreenHelpVideoActivity_replayButton);
            _doNotCancelButton = FindViewById<ButtonWithSpinner>(Resource.Id.unsubscribeScreenFullScreenHelpVideoActivity_doNotCancelButton);
            base.FindControls();
        }

        /// <summary>
        /// Runs after the base setup, shows the video and the extra button, and resets the player
        /// status to None.
        /// </summary>
        protected override void SetupControls()
        {
            base.SetupControls();
            _doNotCancelButton?.SetVisible(true);
            VideoView?.SetVisible(true);
            // Passing false keeps the video surface from being placed on top of the window.
            VideoView?.SetZOrderOnTop(false);
            UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);
            ContinueButton?.SetButtonType(ButtonStyleType.PrimaryButton);
            _doNotCancelButton?.SetButtonType(ButtonStyleType.TransparentBorderButton);
            _doNotCancelButton?.SetText(LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Cancellation_Screen_Do_Not_Cancel"));
            // Sets the text colour of the transparent-border button to white.
            _doNotCancelButton?.SetStyleProperty(ButtonStyleProperty.TextColorResourceId, Resource.Color.color_white);
            ContinueButton?.SetText(LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Cancellation_Screen_Contine_To_Cancel"));
            ChangeLanguageButton?.SetStyleProperty(ButtonStyleProperty.TextColorResourceId, Resource.Color.color_white);
            ChangeLanguageButton?.SetText(LocalizationHelpers.GetString("CommonLocalization_ChangeLanguage"));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            // Playback starts only when VideoDetails changes to a non-null value; a null value is
            // ignored.
            if (propertyName == nameof(ViewModel.VideoDetails))
            {
                if (ViewModel?.VideoDetails != null)
                {
                    PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);
                }
                
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Binds only the two buttons this screen handles itself. UnsubscribeFromViewEvents
            // removes the same method groups.
            _doNotCancelButton?.BindClick(OnClickDoNotCancelButton);
            ChangeLanguageButton?.BindClick(OnClickChangeLanguageButton);
        }

        private void OnClickChangeLanguageButton(object sender, EventArgs e)
        {
            // Starts the language-change command without awaiting it and hands ErrorHandler to
            // FireAndForgetSafeAsync.
            ViewModel.ChangeLanguageAsyncCommand.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void OnClickDoNotCancelButton(object sender, EventArgs e)
        {
            // Starts the keep-subscription command in the same fire-and-forget way.
            ViewModel.DoNotCancelSubscriptionCommand.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();
            _doNotCancelButton?.UnbindClick(OnClickDoNotCancelButton);
            ChangeLanguageButton?.UnbindClick(OnClickChangeLanguageButton);
        }
        #endregion
    }
}
