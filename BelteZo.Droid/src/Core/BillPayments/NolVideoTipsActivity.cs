/*
 * Plays a tips video on a loop above a numbered list of tips, both filled from the view model.
 * FindControls binds this layout's views to the base video activity's VideoView,
 * ChangeLanguageButton and VideoBusySpinner properties, and also finds the title and the tips
 * list. SetupControls sets the texts, resets the player status and configures the list. After
 * that, view-model property changes drive the screen: VideoDetails starts playback from its Url,
 * and Tips rebuilds the list adapter. A language change starts the view model's command without
 * waiting for it, then hands over to the base handling.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.Views;
using AndroidX.RecyclerView.Widget;

using BelteZo.Droid.Controls;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Buttons;
using BelteZo.Droid.Core.Recharge;
using Android.Widget;

namespace BelteZo.Droid.Core.BillPayments
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class NolVideoTipsActivity : FullScreenVideoActivity<NolVideoTipsViewModel>
    {
        #region Controls

        TextView _titleTextView;
        RecyclerView _tipsRecyclerView;

        OffsetDecorator _offsetDecorator;

        #endregion

        #region Properties

        protected override int StatusBarColorResourceId => Resource.Color.primaryBackgroundColor;
        protected override int BackgroundColorResourceId => Resource.Color.primaryBackgroundColor;

        protected override int LayoutId => Resource.Layout.layout_nolvideotips;

        #endregion

        #region Override Methods

        /// <summary>
        /// When playback ends, the base handling runs first and then LoopVideo restarts the clip,
        /// so the video repeats for as long as the screen is open.
        /// </summary>
        public override void OnCompletion(MediaPlayer mp)
        {
            base.OnCompletion(mp);

            LoopVideo();
        }

        protected override void FindControls()
        {
            base.FindControls();

            // These assign properties declared on the base video activity, so base code that uses
            // them works with this layout's views; they must be set here before SetupControls
            // touches them.
            VideoView = FindViewById<VideoViewEx>(Resource.Id.videoView);
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.changeLanguageButton);

            VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.videoBusyProgressBar);

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _tipsRecyclerView = FindViewById<RecyclerView>(Resource.Id.tipsRecyclerView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            ChangeLanguageButton.SetStyleProperty(ButtonStyleProperty.PlainSecondary, Resource.Color.color_7f06002a);
            ChangeLanguageButton?.SetText(LocalizationHelpers.GetString("ML_ChangeLanguage"));

            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("Done"));

            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("NolVideo_Recharge_Title"));

            VideoView?.SetVisible(true);
            VideoView?.SetZOrderOnTop(false);

            // The player starts in the None status; playback only begins once VideoDetails arrives
            // through OnViewModelPropertyChanged.
            UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);

            // 2. TIPS SETUP...

            SetupTipsRecyclerView();
        }

        protected override void OnResume()
        {
            // The window leaves fullscreen mode before the base resume runs, so the status bar
            // stays visible even though the base class is a full-screen video activity.
            Window.ClearFlags(WindowManagerFlags.Fullscreen);

            base.OnResume();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.VideoDetails):

                    // A null VideoDetails is ignored, so clearing it neither stops nor restarts
                    // the video that is already playing.
                    if (ViewModel?.VideoDetails != null)
                        PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);

                    break;

                case nameof(ViewModel.Tips):

                    // Each Tips change builds a new adapter and replaces the old one, instead of
                    // updating the existing list.
                    UpdateTipsRecyclerView();

                    break;
            }
        }

        protected override void ChangeVideoLanguage(object sender, EventArgs e)
        {
            // A tap while the view model is busy is dropped, so language changes never overlap;
            // with no ViewModel, the base handling still runs.
            if (ViewModel != null && ViewModel.IsBusy)
                return;

            // The command is not awaited, so base.ChangeVideoLanguage runs right away, before the
            // new language has loaded.
            ViewModel?.ChangeLanguageAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();

            base.ChangeVideoLanguage(sender, e);
        }

        protected override void Cleanup()
        {
            base.Cleanup();

            _tipsRecyclerView = null;
        }

        #endregion

        #region Methods

        private void SetupTipsRecyclerView()
        {
            var layoutManager = new LinearLayoutManager(this);
            _tipsRecyclerView?.SetLayoutManager(layoutManager);

            // The decorator is created and added only once, so calling this method again does not
            // stack extra 10-unit offsets on the list.
            if (_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(this, 10);
                _tipsRecyclerView?.AddItemDecoration(_offsetDecorator);
            }
        }

        private void UpdateTipsRecyclerView()
        {
            if (ViewModel == null)
                return;

            // Null Tips are passed straight to the adapter; only a missing list view or ViewModel
            // skips the update.
            if (_tipsRecyclerView != null)
            {
                var adapter = new NumberedInstructionTipsAdapter(this, ViewModel?.Tips, isActivation: true);
                _tipsRecyclerView.SetAdapter(adapter);
            }
        }

        #endregion
    }
}
