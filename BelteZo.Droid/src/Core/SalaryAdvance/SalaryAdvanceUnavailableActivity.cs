/*
 * Shows the salary advance unavailable screen with a sad-face image, title, details text and an
 * optional audio tutorial. The hint overlay appears only when the view model asks for the tutorial
 * and supplies a non-blank audio URL, and the toolbar speaker appears only when a URL exists. Taps
 * on the toolbar or hint speaker toggle playback of that URL through a MediaPlayer. This activity
 * creates that player, prepares it asynchronously and listens to it itself. The prepared callback
 * starts the sound and swaps the speaker icon, and completion swaps it back; pausing or stopping
 * the activity stops and releases the player.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;
using System.Collections.Generic;
using Stream = Android.Media.Stream;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SalaryAdvanceUnavailableActivity : ActivityBase<SalaryAdvanceUnavailableViewModel>, MediaPlayer.IOnPreparedListener, MediaPlayer.IOnCompletionListener
    {
        private TextView _stepTitleTextView;
        private TextView _instructionsTextView;
        private AppCompatImageView _imageView;

        private ConstraintLayout _tutorialConstraintLayout;
        private AppCompatImageView _tutorialPlayAudioImageView;
        private AppCompatImageView _tutorialPlayAudioHintImageView;
        private TextView _tutorialTitleTextView;
        private TextView _tutorialHintTextView;
        private TextView _tutorialCTATextView;

        /// <summary>
        /// Set by PlayAudio and cleared only by StopAudio; it stays set after playback completes.
        /// </summary>
        private MediaPlayer _mediaPlayer;
        private AppCompatImageView _toolbarPlayAudioImageView;

        protected override int LayoutId => Resource.Layout.salari_advance_unavailable_activity;

        protected override int NavigationColorResourceId => Resource.Color.sa_activity_color_primary;

        protected override int StatusBarColorResourceId => Resource.Color.sa_activity_color_primary;

        protected override int GetToolbarLayoutId() => Resource.Layout.toolbar_with_options_control;

        protected override string MainMenuItem => "/salaryadvance";

        #region Base overrides

        protected override void FindControls()
        {
            base.FindControls();

            _stepTitleTextView = FindViewById<TextView>(Resource.Id.sa_stepTitleTextView);
            _instructionsTextView = FindViewById<TextView>(Resource.Id.sa_instructionsTextView);
            _imageView = FindViewById<AppCompatImageView>(Resource.Id.sa_imageView);

            _toolbarPlayAudioImageView = FindViewById<AppCompatImageView>(Resource.Id.sa_play_audio_imageView);

            _tutorialConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.sa_tutorialConstraintLayout);
            _tutorialPlayAudioImageView = FindViewById<AppCompatImageView>(Resource.Id.play_audio_imageView);
            _tutorialPlayAudioHintImageView = FindViewById<AppCompatImageView>(Resource.Id.play_audio_hint_imageView);
            _tutorialTitleTextView = FindViewById<TextView>(Resource.Id.sa_hint_title_textView);
            _tutorialHintTextView = FindViewById<TextView>(Resource.Id.sa_hint_textView);
            _tutorialCTATextView = FindViewById<TextView>(Resource.Id.sa_hint_cta_textView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _imageView.SetImageResourceEx(this, Resource.Drawable.ic_sad_face);

            UIHelpers.SetText(_stepTitleTextView, LocalizationHelpers.GetString("SA_NotAvailable_Title"));
            UIHelpers.SetText(_instructionsTextView, LocalizationHelpers.GetString("SA_NotAvailable_Details"));
            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("GoToDashboard"));

            // Tutorial views are styled here but left hidden; UpdateTutorial decides whether they
            // are visible.
            SetupTutorial();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Either input to the tutorial visibility rule reruns UpdateTutorial; UpdateBindings
            // does the same for the initial state.
            if (propertyName == nameof(SalaryAdvanceUnavailableViewModel.ShowTutorial) || propertyName == nameof(SalaryAdvanceUnavailableViewModel.AudioUrl))
            {
                UpdateTutorial();
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdateTutorial();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _toolbarPlayAudioImageView.BindClick(OnToggleAudioFromToolbar);
            _tutorialPlayAudioImageView.BindClick(OnToggleAudioFromTooltip);
            // A click on the overlay layout hides it.
            _tutorialConstraintLayout.BindClick(HideTutorial);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _toolbarPlayAudioImageView.UnbindClick(OnToggleAudioFromToolbar);
            _tutorialPlayAudioImageView.UnbindClick(OnToggleAudioFromTooltip);
            _tutorialConstraintLayout.UnbindClick(HideTutorial);
            
            base.UnsubscribeFromViewEvents();
        }

        protected override void SetupToolbarControls()
        {
            base.SetupToolbarControls();

            // The toolbar speaker starts hidden, unclickable and showing the disabled icon until
            // UpdateTutorial finds an audio URL.
            if (_toolbarPlayAudioImageView != null)
            {
                _toolbarPlayAudioImageView.SetVisible(false, true);
                _toolbarPlayAudioImageView.Clickable = false;
                _toolbarPlayAudioImageView.SetImageResourceEx(this, Resource.Drawable.ic_speaker_disable);
            }
        }

        protected override void OnPause()
        {
            // OnPause and OnStop both stop audio; the second call finds no player and only resets
            // the toolbar icon.
            StopAudio();
            base.OnPause();
        }

        protected override void OnStop()
        {
            StopAudio();
            base.OnStop();
        }

        #endregion

        #region Private methods

        private void SetupTutorial()
        {
            if (_tutorialConstraintLayout != null)
            {
                // The overlay colour is an #AARRGGBB string made of the alpha pair for opacity 80
                // from ResourceHelpers followed by black RGB.
                string blackAlphaColor = ResourceHelpers.GetAlphaHex2ForOpacity(80);
                Color overlayColor = Color.ParseColor("#" + blackAlphaColor + "000000");
                _tutorialConstraintLayout.SetBackgroundColor(overlayColor);
                _tutorialConstraintLayout.SetVisible(false);
            }

            var title = SpannableHelpers.GetFormattedText(this, Resource.Font.CorisandeBoldFull_iOS, LocalizationHelpers.GetString("SalaryAdvance_Tutorial_Title"), Resource.Color.white, 14, true);
            _tutorialTitleTextView.SetTextFormatted(title);

            UIHelpers.SetText(_tutorialHintTextView, LocalizationHelpers.GetString("SalaryAdvance_Tutorial_Hint"));
            UIHelpers.SetText(_tutorialCTATextView, LocalizationHelpers.GetString("SalaryAdvance_Tutorial_CTA"));

            _tutorialPlayAudioHintImageView.SetImageResourceEx(this, Resource.Drawable.ic_sound);

            if (_tutorialPlayAudioImageView != null)
            {
                _tutorialPlayAudioImageView.Clickable = true;
                _tutorialPlayAudioImageView.SetImageResourceEx(this, Resource.Drawable.ic_speaker_disable);
            }
        }

        /// <summary>
        /// The tutorial needs both ShowTutorial and a non-blank URL. A blank URL hides the overlay
        /// and also hides the toolbar speaker and makes it unclickable.
        /// </summary>
        private void UpdateTutorial()
        {
            var hasUrl = !string.IsNullOrWhiteSpace(ViewModel?.AudioUrl);
            var shouldShowTutorial = (ViewModel?.ShowTutorial ?? false) && hasUrl;

            _tutorialConstraintLayout.SetVisible(shouldShowTutorial);

            if (_toolbarPlayAudioImageView != null)
            {
                _toolbarPlayAudioImageView.SetVisible(hasUrl, true);
                _toolbarPlayAudioImageView.Clickable = hasUrl;
            }
        }

        private void HideTutorial(object sender, EventArgs e)
        {
            _tutorialConstraintLayout.SetVisible(false);
        }

        private void PlayAudio(bool fromTooltip)
        {
            // The overlay is hidden and the tap is logged before any checks, so a tap is recorded
            // even when no audio starts.
            _tutorialConstraintLayout.SetVisible(false);

            try
            {
                var parameters = new Dictionary<string, string> { { "Played From", fromTooltip ? "Tooltip" : "Toolbar" } };
                // Tracking failures, including a failed container resolve, are swallowed so they
                // cannot stop playback.
                BelteZo.Base.Bootstrap.Container.Current.Resolve<IEventTrackingManager>()?.Log("SA_audio", parameters);
            }
            catch
            {
            }

            var hasUrl = !string.IsNullOrWhiteSpace(ViewModel?.AudioUrl);
            var isPlaying = _mediaPlayer?.IsPlaying ?? false;

            // Stops here when there is no URL or a player is already playing. A player still
            // preparing reports not playing, so a second tap before the sound starts releases it
            // and prepares a new one.
            if (!hasUrl || isPlaying)
            {
                return;
            }

            // A fresh player per play; any previous instance is released first.
            _mediaPlayer?.Release();
            _mediaPlayer = new MediaPlayer();
            _mediaPlayer.SetOnPreparedListener(this);
            _mediaPlayer.SetOnCompletionListener(this);

            _mediaPlayer.SetDataSource(ViewModel?.AudioUrl);

            // Older API levels take a stream type; newer ones take AudioAttributes describing
            // music media playback.
            if (SdkVersionHelpers.RunningBelowApi26())
            {
                _mediaPlayer.SetAudioStreamType(Stream.Music);
            }
            else
            {
                var audioAttributes = new AudioAttributes.Builder()
                                    .SetContentType(AudioContentType.Music)
                                    .SetUsage(AudioUsageKind.Media)
                                    .Build();
                _mediaPlayer.SetAudioAttributes(audioAttributes);
            }

            // Only PrepareAsync is wrapped. Its exception goes to the view model's error handler
            // without waiting, and playback does not start.
            try
            {
                _mediaPlayer.PrepareAsync();
            }
            catch (Exception e)
            {
                ViewModel?.ErrorHandler?.HandleErrorAsync(e, CancellationToken.None).FireAndForgetSafeAsync();
            }
        }

        private void StopAudio()
        {
            // Stop runs only while playing; any player, including one that finished or is still
            // preparing, is released.
            var isPlaying = _mediaPlayer?.IsPlaying ?? false;

            if (_mediaPlayer != null)
            {
                if (isPlaying)
                {
                    _mediaPlayer.Stop();
                }
                _mediaPlayer.Release();
                _mediaPlayer = null;
            }

            _toolbarPlayAudioImageView.SetImageResourceEx(this, Resource.Drawable.ic_speaker_disable);
        }

        #endregion

        #region MediaPlayer.IOnPreparedListener

        /// <summary>
        /// Called when asynchronous preparation ends; the guard returns if the field was cleared
        /// meanwhile. The prepared listener is removed before Start, so this runs once per player.
        /// </summary>
        public void OnPrepared(MediaPlayer mp)
        {
            if (_mediaPlayer == null)
            {
                return;
            }

            _mediaPlayer.SetOnPreparedListener(null);
            _mediaPlayer.Start();

            _toolbarPlayAudioImageView.SetImageResourceEx(this, Resource.Drawable.ic_sound);
        }

        #endregion

        #region MediaPlayer.IOnCompletionListener

        public void OnCompletion(MediaPlayer mp)
        {
            // The player is not released here; StopAudio or the next play releases it.
            _mediaPlayer.SetOnCompletionListener(null);
            _toolbarPlayAudioImageView.SetImageResourceEx(this, Resource.Drawable.ic_speaker_disable);
        }

        #endregion

        #region Control events

        /// <summary>
        /// Both toggles branch on IsPlaying, so a tap during preparation or after completion counts
        /// as not playing and calls PlayAudio. They differ only in the source recorded by the
        /// tracking event.
        /// </summary>
        private void OnToggleAudioFromToolbar(object sender, EventArgs e)
        {
            var isPlaying = _mediaPlayer?.IsPlaying ?? false;

            if (isPlaying)
            {
                StopAudio();
            }
            else
            {
                PlayAudio(false);
            }
        }

        private void OnToggleAudioFromTooltip(object sender, EventArgs e)
        {
            var isPlaying = _mediaPlayer?.IsPlaying ?? false;

            if (isPlaying)
            {
                StopAudio();
            }
            else
            {
                PlayAudio(true);
            }
        }

        #endregion
    }
}
