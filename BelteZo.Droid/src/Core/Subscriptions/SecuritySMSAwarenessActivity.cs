/*
 * Shows an SMS security awareness screen on top of FullScreenVideoActivity: a looping video, a
 * title and subtitle, a feature list, and activate and do-it-later buttons. Views are found and
 * styled first. After that, view-model property changes drive the content: AwarenessDetails fills
 * the text and rebuilds the feature adapter, and VideoDetails starts playback from its URL. Each
 * time the video finishes it restarts, and the view model is asked to count one more loop. Button
 * clicks start view-model commands without awaiting them and pass along the view model's error
 * handler.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Android.Media;
using Android.Views;
using BelteZo.Core.Modules.Subscriptions;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Localization;
using BelteZo.Models.Buttons;
using Android.Widget;

namespace BelteZo.Droid.Core.Subscriptions
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SecuritySMSAwarenessActivity : FullScreenVideoActivity<SecuritySMSAwarenessViewModel>
    {
        private TextView _titleTextView;
        private TextView _subTitleTextView;
        private RecyclerView _featuresRecyclerView;
        private ButtonWithSpinner _doItLaterButton;

        /// <summary>
        /// A new adapter replaces this one every time AwarenessDetails changes.
        /// </summary>
        private SMSSubscriptionFeaturesAdapter _featuresAdapter;

        protected override int StatusBarColorResourceId => Resource.Color.Background;

        protected override int BackgroundColorResourceId => Resource.Color.Background;

        protected override int LayoutId => Resource.Layout.fragment_security_sms_awareness;

        #region Events
		
        /// <summary>
        /// Runs at the end of each playback. The restart happens first, so the video loops even
        /// when the loop-count command is null and nothing is counted.
        /// </summary>
        public override void OnCompletion(MediaPlayer? mp)
        {
            base.OnCompletion(mp);
            LoopVideo();
            var loopCountCommand = ViewModel.IncrementLoopCountAsyncCommand;
            if (loopCountCommand == null) return;
            TaskUtilities.FireAndForgetSafeAsync(loopCountCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        #endregion

        protected override void FindControls()
        {
            base.FindControls();
            // These assignments fill base-class properties, so FullScreenVideoActivity's playback
            // and button logic act on this layout's views. The continue role goes to the view with
            // the id activateButton.
            VideoView = FindViewById<VideoViewEx>(Resource.Id.videoView);
            ContinueButton = FindViewById<ButtonWithSpinner>(Resource.Id.activateButton);
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.changeLanguageButton);
            VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.videoBusySpinner);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _subTitleTextView = FindViewById<TextView>(Resource.Id.sub_titleTextView);
            _featuresRecyclerView = FindViewById<RecyclerView>(Resource.Id.features_RecyclerView);
            _doItLaterButton = FindViewById<ButtonWithSpinner>(Resource.Id.doItLaterButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            ChangeLanguageButton?.SetStyleProperty(ButtonStyleProperty.TextColor, Resource.Color.PrimaryColor);
            UIHelpers.SetText(ChangeLanguageButton, LocalizationHelpers.GetString("ML_ChangeLanguage"));
            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("SecuritySmsAwareness_Activate"));
            UIHelpers.SetText(_doItLaterButton, LocalizationHelpers.GetString("SecuritySmsAwareness_DoItLater"));
            // Keeps the video surface below the window rather than on top, so the buttons and
            // spinner laid over it stay visible.
            UIHelpers.SetVisible(VideoView, true, false);
            VideoView?.SetZOrderOnTop(false);
            // Resets the player status to None before any video has been requested.
            UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);
            // Attaches only the layout manager here; the adapter is attached once AwarenessDetails
            // arrives.
            SetupFeaturesRecyclerview();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Each handler bound here is unbound in UnsubscribeFromViewEvents with the same
            // delegate, so a resume does not leave a duplicate binding.
            UIHelpers.BindClick(ContinueButton, ActivateButtonClick);
            UIHelpers.BindClick(_doItLaterButton, DoItLaterButtonClick);
        }
		
        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            UIHelpers.UnbindClick(ContinueButton, ActivateButtonClick);
            UIHelpers.UnbindClick(_doItLaterButton, DoItLaterButtonClick);
        }
		
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // The when guards ignore a change to null, so the screen keeps its last content.
                case nameof(ViewModel.AwarenessDetails) when ViewModel?.AwarenessDetails != null:
                    UpdateFeaturesRecyclerview();
                    UpdateTitleAndSubtitle();
                    break;
                case nameof(ViewModel.VideoDetails) when ViewModel?.VideoDetails != null:
                    // Every non-null VideoDetails change starts playback again, including one
                    // caused by a language switch.
                    PlayVideoFromUrl(ViewModel?.VideoDetails?.Url);
                    break;
            }
        }

        protected override void ChangeVideoLanguage(object? sender, EventArgs e)
        {
            // Ignored while the view model is busy. When ViewModel is null, the command call
            // collapses to null but the base handler still runs.
            if (ViewModel != null && ViewModel.IsBusy) return;
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.ChangeLanguageAsyncCommand.ExecuteAsync());
            base.ChangeVideoLanguage(sender, e);
        }
        
        protected override void OnResume()
        {
            base.OnResume();
            // Clears the fullscreen flag after base.OnResume so the status bar, coloured by
            // StatusBarColorResourceId, stays visible.
            Window.ClearFlags(WindowManagerFlags.Fullscreen);
        }

        #region Methods

        private void ActivateButtonClick(object? sender, EventArgs e)
        {
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.ActivateAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }
		
        private void DoItLaterButtonClick(object? sender, EventArgs e)
        {
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.DoItLaterAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }
		
        private void UpdateTitleAndSubtitle()
        {
            UIHelpers.SetText(_titleTextView, ViewModel?.AwarenessDetails?.Content?.Title);                
            UIHelpers.SetText(_subTitleTextView, ViewModel?.AwarenessDetails?.Content?.Description);                
        }
        
        private void SetupFeaturesRecyclerview()
        {
            if (_featuresRecyclerView == null) return;
            LinearLayoutManager layoutManager = new LinearLayoutManager(this);
            _featuresRecyclerView.SetLayoutManager(layoutManager);
        }
		
        /// <summary>
        /// Rebuilds the adapter each time instead of updating it. A null feature list is passed
        /// straight to SetData.
        /// </summary>
        private void UpdateFeaturesRecyclerview()
        {
            if (_featuresRecyclerView == null) return;
            _featuresAdapter = new SMSSubscriptionFeaturesAdapter(this);
            _featuresAdapter.SetData(ViewModel?.AwarenessDetails?.Content?.Features);
            _featuresRecyclerView.SetAdapter(_featuresAdapter);
        }

        #endregion
    }
}
