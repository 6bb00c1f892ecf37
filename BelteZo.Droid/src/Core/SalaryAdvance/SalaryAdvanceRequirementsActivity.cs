/*
 * Shows the salary-advance requirements list with an optional audio explanation. View-model
 * changes drive the screen: a new Requirements list rebuilds the adapter, while ShowTutorial and
 * AudioUrl decide whether the dimmed tutorial overlay and the toolbar speaker button appear.
 * Speaker taps from the toolbar or the overlay toggle one shared MediaPlayer. PlayAudio logs a
 * tracking event and prepares a new player asynchronously, OnPrepared starts it and shows the stop
 * icon, and OnCompletion or StopAudio bring back the speaker icon. Pausing or stopping the
 * activity always stops and releases the player.
 */
using System;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Android.Content;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Monitoring;
using System.Collections.Generic;
using BelteZo.Base.Utilities;
using Stream = Android.Media.Stream;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    /// <summary>
    /// The activity implements the MediaPlayer prepared and completion listeners itself, so the
    /// player built in PlayAudio calls back into this instance.
    /// </summary>
    [Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SalaryAdvanceRequirementsActivity : ActivityBase<SalaryAdvanceRequirementsViewModel>, MediaPlayer.IOnPreparedListener, MediaPlayer.IOnCompletionListener
    {
        private TextView _titleTextView;
        private AppCompatImageView _toolbarPlayAudioImageView;
        private NestedRecyclerView _requirementsRecyclerView;
        private ConstraintLayout _tutorialConstraintLayout;
        private AppCompatImageView _tutorialPlayAudioImageView;
        private AppCompatImageView _tutorialPlayAudioHintImageView;
        private TextView _tutorialTitleTextView;
        private TextView _tutorialHintTextView;
        private TextView _tutorialCTATextView;
        /// <summary>
        /// This is the single player shared by play, stop and both listener callbacks. It is null
        /// before the first play and after StopAudio releases it.
        /// </summary>
        private MediaPlayer _mediaPlayer;

        protected override int LayoutId => Resource.Layout.salary_advance_requirements;
        protected override int NavigationColorResourceId => Resource.Color.c3_green;
        protected override int StatusBarColorResourceId => Resource.Color.c3_green;

        protected override int GetToolbarLayoutId() => Resource.Layout.salary_advance_requirements_toolbar;

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // Each Requirements change replaces the whole adapter rather than updating the
                // existing one.
                case nameof(ViewModel.Requirements):
                    UpdateRequirements();
                    break;
                // Both tutorial inputs lead to UpdateTutorial, because overlay visibility depends
                // on the two together.
                case nameof(ViewModel.ShowTutorial):
                case nameof(ViewModel.AudioUrl):
                    UpdateTutorial();
                    break;
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // Tutorial state is applied here too, so values already on the view model at binding
            // time take effect without a property-change event.
            UpdateTutorial();
        }

        protected override void FindControls()
        {
            base.FindControls();

            // Requirements header
            _requirementsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.requirements_recyclerview);
            _titleTextView = FindViewById<TextView>(Resource.Id.title_textview);
            _toolbarPlayAudioImageView = FindViewById<AppCompatImageView>(Resource.Id.play_audio_imageview);

            // Tutorial
            _tutorialConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.tutorial_constraintlayout);
            _tutorialPlayAudioImageView = FindViewById<AppCompatImageView>(Resource.Id.tutorial_play_audio_imageview);
            _tutorialPlayAudioHintImageView = FindViewById<AppCompatImageView>(Resource.Id.tutorial_play_audio_hint_imageview);
            _tutorialTitleTextView = FindViewById<TextView>(Resource.Id.tutorial_title_textview);
            _tutorialHintTextView = FindViewById<TextView>(Resource.Id.tutorial_hint_textview);
            _tutorialCTATextView = FindViewById<TextView>(Resource.Id.tutorial_cta_textview);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            
            // Header
            _titleTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_CheckResult_Denied_CTA"));
            // The recycler view gets a linear layout manager here, so the adapter attached later
            // in UpdateRequirements can lay out its rows.
            _requirementsRecyclerView?.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(this));

            // Continue button
            ContinueButton.SetText(LocalizationHelpers.GetString("CTA_OkGotIt"));

            // Tutorial
            SetupTutorial();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _toolbarPlayAudioImageView?.BindClick(OnToggleAudioFromToolbar);
            _tutorialPlayAudioImageView?.BindClick(OnToggleAudioFromTooltip);
            // A tap anywhere on the overlay dismisses it; the speaker image inside the overlay has
            // its own click handler.
            _tutorialConstraintLayout?.BindClick(HideTutorial);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Each unbind mirrors a bind in SubscribeToViewEvents, and the base call comes last,
            // the reverse of the subscription order.
            _toolbarPlayAudioImageView?.UnbindClick(OnToggleAudioFromToolbar);
            _tutorialPlayAudioImageView?.UnbindClick(OnToggleAudioFromTooltip);
            _tutorialConstraintLayout?.UnbindClick(HideTutorial);

            base.UnsubscribeFromViewEvents();
        }

        protected override void SetupToolbarControls()
        {
            base.SetupToolbarControls();

            // Audio button hidden by default
            if (_toolbarPlayAudioImageView != null)
            {
                // The button stays hidden and not clickable until UpdateTutorial finds a non-blank
                // AudioUrl.
                _toolbarPlayAudioImageView.SetVisible(false, true);
                _toolbarPlayAudioImageView.Clickable = false;
                _toolbarPlayAudioImageView.SetImageResourceEx(this, Resource.Drawable.icon_speaker);
            }
        }

        protected override void OnPause()
        {
            // Audio stops whenever the screen leaves the foreground. OnStop repeats the call, and
            // StopAudio with a null player only resets the icon.
            StopAudio();
            base.OnPause();
        }

        protected override void OnStop()
        {
            StopAudio();
            base.OnStop();
        }

        private void UpdateRequirements()
        {
            // Not loaded yet
            if (_requirementsRecyclerView == null)
            {
                return;
            }

            // A fresh adapter is attached before SetData, so its NotifyDataSetChanged reaches the
            // recycler view. A null Requirements list gives an empty list through ItemCount 0.
            var adapter = new SalaryAdvanceRequirementsAdapter(this);
            _requirementsRecyclerView.SetAdapter(adapter);
            adapter.SetData(ViewModel?.Requirements);
        }

        private void SetupTutorial()
        {
            // The helper's two-character result becomes the alpha byte of a black #AARRGGBB
            // colour, giving a translucent backdrop behind the tutorial.
            var opacity = ResourceHelpers.GetAlphaHex2ForOpacity(80);
            var color = Color.ParseColor($"#{opacity}000000");
            _tutorialConstraintLayout.SetBackgroundColor(color);

            // The title is built as formatted text from an info icon drawable, the localized
            // title, a purple colour resource and the value 14, then applied with
            // SetTextFormatted.
            var tutorialTitleText = SpannableHelpers.GetFormattedText(this,
                Resource.Drawable.icon_info_gradient_42,
                LocalizationHelpers.GetString("SalaryAdvance_Tutorial_Title"),
                Resource.Color.c3_purple,
                14,
                true);
            _tutorialTitleTextView.SetTextFormatted(tutorialTitleText);

            _tutorialHintTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_Tutorial_Hint"));
            _tutorialCTATextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_Tutorial_CTA"));
            _tutorialPlayAudioHintImageView.SetImageResourceEx(this, Resource.Drawable.icon_hint_pointer_purple);

            // Audio button from tooltip
            if (_tutorialPlayAudioImageView != null)
            {
                _tutorialPlayAudioImageView.Clickable = true;
                _tutorialPlayAudioImageView.SetImageResourceEx(this, Resource.Drawable.icon_speaker);
            }

            // The overlay starts hidden, and only UpdateTutorial can show it.
            _tutorialConstraintLayout.SetVisible(false);
        }

        private void UpdateTutorial()
        {
            // Audio counts as available only for a non-blank URL, and the overlay needs
            // ShowTutorial true as well. For example, ShowTutorial true with AudioUrl "  " keeps
            // the overlay hidden, and a null view model gives false for both values.
            var hasAudio = !string.IsNullOrWhiteSpace(ViewModel?.AudioUrl);
            var shouldShowTutorial = (ViewModel?.ShowTutorial ?? false) && hasAudio;

            _tutorialConstraintLayout.SetVisible(shouldShowTutorial);

            // Toolbar button
            if (_toolbarPlayAudioImageView != null)
            {
                // The toolbar speaker depends on audio alone, so it stays usable after the overlay
                // is dismissed.
                _toolbarPlayAudioImageView.SetVisible(hasAudio, true);
                _toolbarPlayAudioImageView.Clickable = hasAudio;
            }
        }

        private void HideTutorial(object sender, EventArgs e) => _tutorialConstraintLayout.SetVisible(false);

        private void PlayAudio(bool fromTooltip)
        {
            // Any speaker tap closes the overlay first, even when playback then does not start.
            _tutorialConstraintLayout.SetVisible(false);
            
            // Track where the audio was played from
            try                                                                  
            {
                var parameters = new Dictionary<string, string>();                
                parameters["Played From"] = fromTooltip ? "Tooltip" : "Toolbar"; 
                BelteZo.Base.Bootstrap.Container.Current.Resolve<IEventTrackingManager>()?.Log("SA_audio", parameters);
            }
            catch { }

            var isDataValid = !string.IsNullOrWhiteSpace(ViewModel?.AudioUrl);
            var isAlreadyPlaying = _mediaPlayer?.IsPlaying ?? false;
            
            // A blank URL or a player already playing ends the call here. Both toggle handlers
            // send a playing player to StopAudio before reaching this point.
            if (!isDataValid || isAlreadyPlaying)
            {
                return;
            }

            // A previous player that finished, or never started, is released before a new one
            // replaces it, so only one native player is held at a time.
            _mediaPlayer?.Release();
            _mediaPlayer = new MediaPlayer();
            // Listeners are attached before the data source is set, so the prepared and completion
            // callbacks come back to this activity.
            _mediaPlayer.SetOnPreparedListener(this);
            _mediaPlayer.SetOnCompletionListener(this);
            _mediaPlayer.SetDataSource(ViewModel?.AudioUrl);

            // Below API 26 the legacy stream type selects the music stream. From API 26 on, the
            // same choice is expressed through AudioAttributes with media usage and music content.
            if (SdkVersionHelpers.RunningBelowApi26())
            {
                _mediaPlayer.SetAudioStreamType(Stream.Music);
            }
            else
            {
                AudioAttributes audioAttributes = new AudioAttributes.Builder()
                                                        .SetContentType(AudioContentType.Music)
                                                        .SetUsage(AudioUsageKind.Media)
                                                        .Build();
                _mediaPlayer.SetAudioAttributes(audioAttributes);
            }

            try
            {
                // Preparation runs asynchronously, and playback starts only in OnPrepared. An
                // exception raised while starting preparation goes to the view model's error
                // handler without being awaited.
                _mediaPlayer.PrepareAsync();
            }
            catch (Exception exception)
            {
                ViewModel?.ErrorHandler?.HandleErrorAsync(exception, CancellationToken.None).FireAndForgetSafeAsync();
            }

        }

        /// <summary>
        /// The player is stopped only when it is playing, and released in any state. The icon is
        /// reset either way.
        /// </summary>
        private void StopAudio()
        {
            // Clearing the field after release makes the next toggle see no player and go through
            // PlayAudio, which builds a new one.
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
            
            _toolbarPlayAudioImageView.SetImageResourceEx(this, Resource.Drawable.icon_speaker);
        }

        public void OnPrepared(MediaPlayer mp)
        {
            // A callback is ignored if it comes from a player that has since been replaced, or
            // after StopAudio has cleared the field.
            if (_mediaPlayer == null || mp != _mediaPlayer)
            {
                return;
            }

            // The prepared listener is removed before Start, so this player is started only once.
            _mediaPlayer.SetOnPreparedListener(null);
            _mediaPlayer.Start();
            _toolbarPlayAudioImageView.SetImageResourceEx(this, Resource.Drawable.icon_stop);
        }

        public void OnCompletion(MediaPlayer mp)
        {
            // The finished player stays in the field until the next PlayAudio or StopAudio
            // releases it; here only its completion listener is detached and the speaker icon
            // restored.
            _mediaPlayer.SetOnCompletionListener(null);
            _toolbarPlayAudioImageView.SetImageResourceEx(this, Resource.Drawable.icon_speaker);
        }

        private void OnToggleAudioFromToolbar(object sender, EventArgs e)
        {
            // The toolbar and tooltip handlers differ only in the source flag passed to PlayAudio
            // for tracking. A playing player is stopped; otherwise playback starts.
            var isRunning = _mediaPlayer?.IsPlaying ?? false;

            if (isRunning)
            {
                StopAudio();
                return;
            }

            PlayAudio(false);
        }

        private void OnToggleAudioFromTooltip(object sender, EventArgs e)
        {
            var isRunning = _mediaPlayer?.IsPlaying ?? false;

            if (isRunning)
            {
                StopAudio();
                return;
            }

            // The value true marks the tap as coming from the tooltip in the tracking event.
            PlayAudio(true);
        }
    }
}
