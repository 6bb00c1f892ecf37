/*
 * Shows a full-screen portrait video whose URL and button captions come from the view model's
 * VideoDetails. FindControls fills the base class's shared control properties and a local next
 * button, and SetupControls styles the language button and resets the player status. When
 * VideoDetails changes, the captions are refreshed, and the URL is played if details exist. The
 * next button and the language button start view model commands without waiting for them to
 * finish.
 */
using System;

using Android.App;
using Android.Content.PM;

using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Buttons;

using AndroidX.AppCompat.Widget;

namespace BelteZo.Droid.Core.QuavoZo;

[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
public class GenericVideoScreenQuavoZoActivity : FullScreenVideoActivity<GenericVideoScreenQuavoZoViewModel>
{
    private ButtonWithSpinner _nextButton;

    protected override int LayoutId
        => Resource.Layout.activity_generic_video_screen_quavozo;

    /// <summary>
    /// The lookups run before base.FindControls, so these base properties are already set when the
    /// base method runs.
    /// </summary>
    protected override void FindControls()
    {
        BackButton = FindViewById<AppCompatImageView>(Resource.Id.toolbarLayoutBackButtonImageView);
        VideoView = FindViewById<VideoViewEx>(Resource.Id.fullScreenVideoView);
        VideoProgressBar = FindViewById<Google.Android.Material.ProgressIndicator.LinearProgressIndicator>(Resource.Id.fullScreenVideoViewProgressBar);
        ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.changeLanguageButton);
        ContinueButton = FindViewById<ButtonWithSpinner>(Resource.Id.videoContinueButton);
        VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.progressBar);
        ReplayButton = FindViewById<AppCompatImageView>(Resource.Id.restartAppCompatImageView);
        _nextButton = FindViewById<ButtonWithSpinner>(Resource.Id.nextButton);
        base.FindControls();
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        VideoView?.SetVisible(true);
        VideoView?.SetZOrderOnTop(false);
        // The player starts in the None status and stays there until a VideoDetails change loads a
        // video.
        UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);

        ChangeLanguageButton?.SetStyleProperty(ButtonStyleProperty.TextAppearance, Resource.Color.grey);
        ChangeLanguageButton?.SetText(LocalizationHelpers.GetString("ML_ChangeLanguage"));
    }

    /// <summary>
    /// Captions are read from the view model when this runs, so it is called on each VideoDetails
    /// change rather than once during setup.
    /// </summary>
    private void SetButtonTitles()
    {
        _nextButton?.SetStyleProperty(ButtonStyleProperty.TextAppearance, Resource.Color.grey);
        _nextButton?.SetText(ViewModel.GetSkipButtonTitle());

        ContinueButton?.SetButtonType(ButtonStyleType.Primary_TrackYourDebt);
        ContinueButton?.SetText(ViewModel.GetCtaButtonTitle());
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        // Titles are refreshed even when VideoDetails becomes null, but playback starts only when
        // details are present.
        if (propertyName == nameof(GenericVideoScreenQuavoZoViewModel.VideoDetails))
        {
            SetButtonTitles();
            if (ViewModel?.VideoDetails != null)
            {
                PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);
            }
        }
    }

    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();

        _nextButton?.BindClick(OnClickNextButton);
    }

    /// <summary>
    /// The command's task is not awaited, and its failures go to the view model's ErrorHandler. If
    /// ViewModel is null, the task is null and nothing runs.
    /// </summary>
    private void OnClickNextButton(object sender, EventArgs e)
    {
        var task = ViewModel?.NextAsyncCommand.ExecuteAsync();
        task?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
    }

    /// <summary>
    /// Taps are ignored while the view model is busy, so changes cannot overlap. Otherwise the
    /// command starts without an error handler, and the base handler runs straight after it, before
    /// the command completes.
    /// </summary>
    protected override void ChangeVideoLanguage(object sender, EventArgs e)
    {
        if (ViewModel != null && ViewModel.IsBusy)
            return;

        var task = ViewModel?.ChangeLanguageAsyncCommand?.ExecuteAsync();
        task?.FireAndForgetSafeAsync();

        base.ChangeVideoLanguage(sender, e);
    }
}
