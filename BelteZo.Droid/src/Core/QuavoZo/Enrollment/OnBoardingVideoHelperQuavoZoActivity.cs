/*
 * Runs a full-screen onboarding video screen on top of a generic video activity typed to its view
 * model. It fills the base class's control properties before the base lookup, then restyles them
 * after the base setup. Playback is driven by view-model property changes: once video details
 * arrive the URL plays automatically, and a subscription-details change sets the continue button's
 * text. Replay and language change forward to view-model commands without awaiting them, and
 * language change is ignored while the view model is busy.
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

[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class OnBoardingVideoHelperQuavoZoActivity : FullScreenVideoActivity<OnBoardingVideoHelperQuavoZoViewModel>
{
    /// <summary>
    /// Looked up with the other controls and hidden during setup; nothing else in this class shows
    /// it again.
    /// </summary>
    private ButtonWithSpinner _nextButton;

    protected override int LayoutId
        => Resource.Layout.c3_payplusonboardingvideo_page;

    protected override void FindControls()
    {
        // The inherited control properties are assigned here, before base.FindControls runs at the
        // end, so the base call sees them already set.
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
        // Base setup runs first; the calls below then adjust visibility, player status and button
        // styles on top of it.
        base.SetupControls();
        // Passing false hides the button as gone rather than invisible, so it takes no layout
        // space.
        _nextButton.SetVisible(isVisible: false, setToInvisibleInsteadOfGone: false);
        VideoView?.SetVisible(isVisible: true, setToInvisibleInsteadOfGone: false);
        // Keeps the video surface from being drawn above the window, so the buttons and overlays
        // stay visible over it.
        VideoView?.SetZOrderOnTop(false);
        // Starts with no player status until a video URL arrives through the view model.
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
                // Playback starts only once VideoDetails is set.
                if (ViewModel?.VideoDetails is not null)
                {
                    PlayVideoFromUrl(videoUrl: ViewModel?.VideoDetails?.Url,
                                     autoPlay: true);
                }
                break;

            case nameof(ViewModel.SubscriptionDetails):
                // The button text comes from a fixed localized key; the subscription details
                // themselves are not read here.
                UpdateUiDetails();
                break;
        }
    }

    protected override void ReplayVideo(object sender, EventArgs e)
    {
        base.ReplayVideo(sender, e);
        // The base replay runs first, then the view-model command is started without being awaited
        // so the UI thread returns at once.
        ViewModel?.ReplayVideoAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
    }

    private void UpdateUiDetails()
    {
        var ctaButtonTitle = LocalizationHelpers.GetString("QuavoZo_Onboarding_Video_CTA_Button_Title");
        ContinueButton.SetText(ctaButtonTitle);
     }

    protected override void ChangeVideoLanguage(object sender, EventArgs e)
    {
        // While the view model is busy the tap is dropped entirely: neither the command nor the
        // base handler runs. With no view model the guard passes and the base handler still runs.
        if (ViewModel is not null && ViewModel.IsBusy)
        {
            return;
        }
        ViewModel?.ChangeLanguageAsyncCommand.ExecuteAsync().FireAndForgetSafeAsync();
        base.ChangeVideoLanguage(sender, e);
    }
}
