/*
 * Plays a subscription video full screen on top of the shared video base class, and ties
 * view-model changes to playback and to the continue and next buttons. Controls are first assigned
 * to base properties, then base setup runs, and this class hides next, shows the video view and
 * clears the player status. After that, property changes drive the page: VideoDetails starts
 * autoplay, SubscriptionDetails sets the button texts, and CanContinue toggles both buttons.
 * Replay, next and language taps start view-model commands without awaiting them.
 */
using Android.App;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Buttons;
using System;

namespace BelteZo.Droid.Core.QuavoZo.Enrollment;

/// <summary>
/// Subscription video page; continue and next follow CanContinue and the continue title depends on
/// plan type and price.
/// </summary>
[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class VideoHelperQuavoZoActivity : FullScreenVideoActivity<VideoHelperQuavoZoViewModel>
{
    /// <summary>
    /// Only this page has this button, not the base class; it is null if the layout has no
    /// NextButton, so every use is null-conditional.
    /// </summary>
    private ButtonWithSpinner _nextButton;

    protected override int LayoutId
        => Resource.Layout.c3_payplusvideo_page;

    protected override void FindControls()
    {
        // Controls must be assigned before base.FindControls, which works with these base
        // properties.
        BackButton = FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.BackButton);
        VideoView = FindViewById<VideoViewEx>(Resource.Id.VideoView);
        VideoProgressBar = FindViewById<Google.Android.Material.ProgressIndicator.LinearProgressIndicator>(Resource.Id.VideoProgressBar);
        ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.ChangeLanguageButton);
        ContinueButton = FindViewById<ButtonWithSpinner>(Resource.Id.ContinueButton);
        VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.VideoBusySpinner);
        ReplayButton = FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.ReplayButton);
        _nextButton = FindViewById<ButtonWithSpinner>(Resource.Id.NextButton);
        base.FindControls();
    }

    protected override void SetupControls()
    {
        // Base setup runs first so the hidden next button, the visible video view and the None
        // status set below override its defaults.
        base.SetupControls();
        // Next stays hidden until CanContinue turns true.
        _nextButton?.SetVisible(isVisible: false, setToInvisibleInsteadOfGone: false);
        VideoView?.SetVisible(isVisible: true, setToInvisibleInsteadOfGone: false);
        VideoView?.SetZOrderOnTop(false);
        // Status stays None until a VideoDetails change starts playback.
        UpdateVideoPlayerStatus(status: C3VideoPlayerStatus.None);
        ContinueButton?.SetButtonType(buttonType: ButtonStyleType.Tertiary1);
        ChangeLanguageButton?.SetStyleProperty(property: ButtonStyleProperty.ButtonBackgroundColor, value: Resource.Color.c3lightgray242424);
        ChangeLanguageButton?.SetText(LocalizationHelpers.GetString(nameof(Resource.String.ML_ChangeLanguage)));
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        switch (propertyName)
        {
            case nameof(ViewModel.VideoDetails):
                // Playback waits for a non-null VideoDetails, but a null Url inside it is still
                // passed on.
                if (ViewModel?.VideoDetails is not null)
                {
                    PlayVideoFromUrl(videoUrl: ViewModel?.VideoDetails?.Url,
                                     autoPlay: true);
                }
                break;

            case nameof(ViewModel.SubscriptionDetails):
                UpdateUiDetails();
                break;

            // Continue and next share one flag; next is both enabled and shown only while
            // continuing is allowed.
            case nameof(ViewModel.CanContinue):
                if (ContinueButton is not null)
                {
                    ContinueButton.Enabled = ViewModel.CanContinue;
                }

                if (_nextButton is not null)
                {
                    _nextButton.Enabled = ViewModel.CanContinue;
                }
                // When CanContinue is false, next is disabled and gone, not just invisible, so it
                // takes no layout space; continue stays visible but disabled.
                _nextButton?.SetVisible(ViewModel.CanContinue, setToInvisibleInsteadOfGone: false);
                break;
        }
    }

    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();
        // Bound after base subscriptions and unbound before base cleanup, mirroring order.
        _nextButton?.BindClick(OnClickNextButton);
    }

    protected override void ReplayVideo(object sender, EventArgs e)
    {
        base.ReplayVideo(sender, e);
        // The base replay runs before the view-model command, and this command has no error
        // handler, unlike the next command.
        ViewModel?.ReplayVideoAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
    }

    private void OnClickNextButton(object sender, EventArgs e)
    {
        // Failures from the next command are routed to the view model's ErrorHandler and not
        // rethrown here.
        ViewModel?.NextAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(handler: ViewModel?.ErrorHandler);
    }

    protected override void UnsubscribeFromViewEvents()
    {
        _nextButton?.UnbindClick(OnClickNextButton);
        base.UnsubscribeFromViewEvents();
    }

    private void UpdateUiDetails()
    {
        // Needs SubscriptionDetails and its Data to be set; this runs only when that property
        // changes.
        var ctaButtonTitle = ViewModel.GetCtaButtonTitle(ViewModel.SubscriptionDetails.Data.QuavoZoTypeId,
                                                                ViewModel.SubscriptionDetails.Data.Price);
        if (ContinueButton is not null)
        {
            ContinueButton.SetText(ctaButtonTitle);
        }
        // The next button's style and text are set here, not in SetupControls, so they are applied
        // again on each SubscriptionDetails change.
        _nextButton?.SetStyleProperty(property: ButtonStyleProperty.ButtonBackgroundColor, value: Resource.Color.c3lightgray242424);
        _nextButton?.SetText(LocalizationHelpers.GetString("QuavoZo_Video_Next_Button_Text"));
    }

    protected override void ChangeVideoLanguage(object sender, EventArgs e)
    {
        // Taps while the view model is busy are ignored so language changes do not overlap.
        if (ViewModel is not null && ViewModel.IsBusy)
        {
            return;
        }
        // The command is not awaited, so the base language change runs at once rather than after
        // the command ends; the busy guard above only stops later taps once the view model has set
        // IsBusy.
        ViewModel?.ChangeLanguageAsyncCommand.ExecuteAsync().FireAndForgetSafeAsync();
        base.ChangeVideoLanguage(sender, e);
    }
}
