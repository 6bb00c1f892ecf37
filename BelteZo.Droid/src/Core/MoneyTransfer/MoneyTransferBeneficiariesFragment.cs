/*
 * Drives the money-transfer screen that lists saved beneficiaries, reacting to view-model property
 * changes to refresh the list, intro videos, loyalty view, free-transfer banner with its
 * countdown, gold incentive ticket banner and guided-walkthrough tooltip. FindControls must run
 * before SetupControls and SubscribeToViewEvents, since those use the cached views without
 * re-querying. OnViewModelPropertyChanged is the central dispatcher: each property name maps to
 * one update routine. Lifecycle overrides pause media, dismiss the tooltip and stop the expiry
 * timer; UpdateBindings restarts the timer when the screen comes back. Walkthrough progress lives
 * in shared static flags on Globals and NavigationServiceParameters, so this screen resets and
 * sets them for the other transfer screens.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using Android.Net;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferBeneficiariesFragment : FragmentBase<MoneyTransferBeneficiariesViewModel>, Controls.Tooltip.IOnCloseListener
    {
        #region Controls

        LoyaltyView _loyaltyView;
        TextView _selectBeneficiaryTextView;
        NestedRecyclerView _beneficiariesRecyclerView;
        OffsetDecorator _beneficiariesOffsetDecorator;
        OffsetDecorator _beneficiaryOptionsOffsetDecorator;
        ElriFen _beneficiariesProgressBar;

        C3VideoPlayer _videoPlayer;
        AppCompatImageView _videoThumbnailImageView;
        NestedScrollView _mainNestedScrollView;
        AppCompatImageView _questionImageView;
        TextView _separatorTextView;
        TextView _transferBannerTextView;
        TextView _guidedWalkthroughBannerDescriptionTextView;
        AppCompatButton _guidedWalkthroughBannerContinueButton;
        RelativeLayout _guidedWalkthroughBanner;
        /// <summary>
        /// Walkthrough tooltip currently on screen; it is set to null whenever dismissed, so a
        /// later CreateAndShowTooltip builds a fresh one.
        /// </summary>
        Tooltip _tooltip;
        ButtonWithSpinner _addBeneficiaryButton;
        /// <summary>
        /// Guards the scroll analytics event so it is logged at most once for this fragment
        /// instance; nothing shown here resets it.
        /// </summary>
        bool _hasScrolled;
        TextView _freeTransferCongratulationTextView;
        TextView _freeTransferSubtitleTextView;
        TextView _freeTransferOfferEndsTextView;
        TextView _freeTransferTimerTextView;
        TextView _freeTransferWatchVideoTextView;
        LinearLayout _freeTransferWatchVideoLayout;
        LinearLayout _freeTransferBannerLayout;
        /// <summary>
        /// Ticking timer that refreshes the free-transfer countdown text. OnStop only stops it and
        /// keeps the instance for reuse, while Cleanup also drops it.
        /// </summary>
        C3Timer _expiryTimer;
        ConstraintLayout _goldIncentiveTicketBanner;
        AppCompatImageView _goldIncentiveImageView;
        TextView _goldIncentiveTicketTitleTextView;
        TextView _goldIncentiveTicketNumberTextView;
        TextView _seeWinnerTextView;
        AppCompatImageView _seeWinnerImageView;

        #endregion

        #region Properties

        protected override bool ManualStart => true;

        protected override int LayoutId => Resource.Layout.money_transfer_beneficiaries_fragment;

        #endregion

        #region Methods

        public MoneyTransferBeneficiariesFragment()
        {
        }

        /// <summary>
        /// Pauses the intro video and the tooltip's narration audio so neither keeps playing while
        /// the screen is in the background.
        /// </summary>
        public override void OnPause()
        {
            _videoPlayer?.Pause();
            _tooltip?.GetAudioPlayer().Pause();
            base.OnPause();
        }

        /// <summary>
        /// Unlike OnPause, the tooltip is dismissed and released here, and the countdown timer is
        /// halted so its callback stops touching views that are not visible.
        /// </summary>
        public override void OnStop()
        {
            _videoPlayer?.Pause();
            _tooltip?.Dismiss();
            _tooltip = null;

            _expiryTimer?.Stop();

            base.OnStop();
        }

        /// <summary>
        /// Final teardown: besides dismissing the tooltip, the timer reference is discarded so
        /// UpdateFreeTransferExpiryTimer will create a new one if the fragment is reused.
        /// </summary>
        public override void Cleanup()
        {
            _tooltip?.Dismiss();
            _tooltip = null;

            _expiryTimer?.Stop();
            _expiryTimer = null;

            base.Cleanup();
        }

        /// <summary>
        /// Called by the tooltip when the user closes it. It records the walkthrough status with
        /// the flags (false, true) without awaiting, then logs a cancel event whose source is the
        /// view model's navigation key, or an empty string when there is no view model.
        /// </summary>
        public void OnClose(Tooltip tooltip)
        {
            GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(false, true)
                .FireAndForgetSafeAsync();

            var data = new Dictionary<string, string> { { "CancelSource", ViewModel?.NavigationKey ?? string.Empty } };
            ViewModel?.EventTracker?.Log("v2_transfer_gw_cancel", data);
        }

        /// <summary>
        /// Runtime-invoked constructor that wraps an existing Java-side instance from its JNI
        /// handle; it only forwards to the base.
        /// </summary>
        protected MoneyTransferBeneficiariesFragment(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// Caches every view this fragment touches. The question icon and the separator are looked
        /// up on the host Activity rather than on the fragment's own view, so they belong to the
        /// activity layout and may be null if that layout lacks them.
        /// </summary>
        protected override void FindControls(Android.Views.View view)
        {
            base.FindControls(view);

            _loyaltyView = view.FindViewById<LoyaltyView>(Resource.Id.loyalty_view);
            _selectBeneficiaryTextView = view.FindViewById<TextView>(Resource.Id.select_beneficiary_text_view);
            _beneficiariesRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.beneficiaries_recycler_view);
            _beneficiariesProgressBar = view.FindViewById<ElriFen>(Resource.Id.beneficiaries_progress_bar);
            _questionImageView = Activity.FindViewById<AppCompatImageView>(Resource.Id.question_image_view);
            _separatorTextView = Activity.FindViewById<TextView>(Resource.Id.separator_text_view);

            _videoPlayer = view.FindViewById<C3VideoPlayer>(Resource.Id.money_transfer_video_player);
            _videoThumbnailImageView = view.FindViewById<AppCompatImageView>(Resource.Id.money_transfer_video_thumbnail_image_view);
            _mainNestedScrollView = view?.FindViewById<NestedScrollView>(Resource.Id.main_nested_scroll_view);
            _transferBannerTextView = view?.FindViewById<TextView>(Resource.Id.transfer_banner_text_view);
            _guidedWalkthroughBannerDescriptionTextView = view.FindViewById<TextView>(Resource.Id.guided_walkthrough_banner_description_text_view);
            _guidedWalkthroughBannerContinueButton = view.FindViewById<AppCompatButton>(Resource.Id.guided_walkthrough_banner_continue_button);
            _guidedWalkthroughBanner = view.FindViewById<RelativeLayout>(Resource.Id.guided_walkthrough_banner);
            _addBeneficiaryButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.add_beneficiary_button);
            _freeTransferCongratulationTextView = view.FindViewById<TextView>(Resource.Id.free_transfer_congratulation_text_view);
            _freeTransferSubtitleTextView = view.FindViewById<TextView>(Resource.Id.free_transfer_subtitle_text_view);
            _freeTransferOfferEndsTextView = view.FindViewById<TextView>(Resource.Id.freee_transfer_offer_ends_text_view);
            _freeTransferTimerTextView = view.FindViewById<TextView>(Resource.Id.free_transfer_timer_text_view);
            _freeTransferWatchVideoTextView = view.FindViewById<TextView>(Resource.Id.free_transfer_watch_video_text_view);
            _freeTransferWatchVideoLayout = view.FindViewById<LinearLayout>(Resource.Id.free_transfer_watch_video_layout);
            _freeTransferBannerLayout = view.FindViewById<LinearLayout>(Resource.Id.free_transfer_banner_layout);
            _goldIncentiveTicketBanner = view.FindViewById<ConstraintLayout>(Resource.Id.gold_incentive_banner);
            _goldIncentiveImageView = view.FindViewById<AppCompatImageView>(Resource.Id.gold_incentive_image_view);
            _goldIncentiveTicketTitleTextView = view.FindViewById<TextView>(Resource.Id.gold_incentive_ticket_title);
            _goldIncentiveTicketNumberTextView = view.FindViewById<TextView>(Resource.Id.gold_incentive_ticket_number);
            _seeWinnerTextView = view.FindViewById<TextView>(Resource.Id.see_winner_text_view);
            _seeWinnerImageView = view.FindViewById<AppCompatImageView>(Resource.Id.see_winner_image_view);
        }

        /// <summary>
        /// One-time visual setup of the cached views, all of which start hidden until view-model
        /// data arrives. The order matters only in that the recycler view and the add button are
        /// configured before any Beneficiaries change can reach UpdateBeneficiaries.
        /// </summary>
        protected override void SetupControls(Android.Views.View view)
        {
            base.SetupControls(view);

            _loyaltyView?.Setup();
            _selectBeneficiaryTextView.SetText(LocalizationHelpers.GetString("Select_Beneficiary"));
            _separatorTextView.SetText(LocalizationHelpers.GetString("Or"));
            _videoThumbnailImageView.SetVisible(false, false);
            _videoPlayer.SetVisible(false, false);
            // The view model is registered as the video player's listener, so playback events go
            // straight to it rather than through this fragment.
            _videoPlayer?.SetListener(ViewModel);

            SetupBeneficiariesRecyclerView();

            SetupTransferBannerView();

            _guidedWalkthroughBanner.SetVisible(false, false);
            // The banner description is two styled spans at size 16 in the secondary color,
            // regular then medium weight, joined into one formatted string so the help word
            // appears emphasised.
            var guidedWalkthroughTextPart1 = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_style_regular, LocalizationHelpers.GetString("MT_GW_Banner_Description"), Resource.Color.colorSecondary, 16, false);
            var guidedWalkthroughTextPart2 = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_style_medium, LocalizationHelpers.GetString("Profile_Help"), Resource.Color.colorSecondary, 16, false);
            _guidedWalkthroughBannerDescriptionTextView.SetTextFormatted(SpannableHelpers.Concat(guidedWalkthroughTextPart1, guidedWalkthroughTextPart2));
            _guidedWalkthroughBannerContinueButton?.SetText(LocalizationHelpers.GetString("CTA_StartNow"));
            // The continue button stays hidden until the first Beneficiaries change calls
            // EnableGuidedWalkthroughBannerContinueButton.
            _guidedWalkthroughBannerContinueButton?.SetVisible(false, false);

            SetupAddBeneficiaryButton();

            var congratulationTextPart1 = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_style_medium, LocalizationHelpers.GetString("FreeTransfer_Congratulations"), Resource.Color.colorPrimary, 24, false);
            _freeTransferCongratulationTextView.SetTextFormatted(congratulationTextPart1);

            var subtitleTextPart1 = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_style_regular, LocalizationHelpers.GetString("FreeTransfer_YouGot"), Resource.Color.colorPrimary, 20, false);
            _freeTransferSubtitleTextView.SetTextFormatted(subtitleTextPart1);

            var offerEndsTextPart1 = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_style_regular, LocalizationHelpers.GetString("FreeTransfer_OfferEnds"), Resource.Color.colorPrimary, 16, false);
            _freeTransferOfferEndsTextView.SetTextFormatted(offerEndsTextPart1);
            // The offer-ends caption and the timer below it are only visible when the experiment
            // group is "A", compared case-insensitively, so "a" also qualifies.
            _freeTransferOfferEndsTextView.SetVisible(StringsHelpers.EqualsCI(Globals.MoneyTransfer.FreeTransferExpiryExperimentGroup, "A"), false);

            // The timer view starts with an empty styled span at size 24; the countdown callback
            // later replaces its text each tick.
            var timerTextPart1 = SpannableHelpers.GetFormattedText(Activity, Resource.Font.font_style_medium, string.Empty, Resource.Color.colorPrimary, 24, false);
            _freeTransferTimerTextView.SetTextFormatted(timerTextPart1);
            _freeTransferTimerTextView.SetVisible(StringsHelpers.EqualsCI(Globals.MoneyTransfer.FreeTransferExpiryExperimentGroup, "A"), false);

            var watchVideoTextPart1 = SpannableHelpers.GetFormattedText(Activity, Resource.Font.montserrat_regular, LocalizationHelpers.GetString("FreeTransfer_WatchVideo"), Resource.Color.colorPrimary, 16, true);
            _freeTransferWatchVideoTextView.SetTextFormatted(watchVideoTextPart1);

            // Hidden by default; the IsFreeTransferEnabled property change is what reveals it.
            _freeTransferBannerLayout.SetVisible(false, false);

            _seeWinnerImageView?.SetColorFilter(ResourceHelpers.GetColor(Context, Resource.Color.color_7f0600a5), PorterDuff.Mode.SrcIn);
            _goldIncentiveTicketTitleTextView.SetText(LocalizationHelpers.GetString("Your_Ticket_Number"));
            _seeWinnerTextView.SetText(LocalizationHelpers.GetString("See_Winner"));
            _goldIncentiveImageView?.LoadGIF(Context, Resource.Drawable.gold_incentive_ticket_background);

            // Hidden until UpdateGoldIncentiveTicketBanner sees a non-blank ticket number.
            _goldIncentiveTicketBanner.SetVisible(false, false);
        }

        /// <summary>
        /// Routes each changed view-model property to the view update it affects; properties not
        /// listed only reach the base handler.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.LoyaltyDetails):
                    // Loyalty changes also affect which intro video should play, since the
                    // first-transfer flag comes from LoyaltyDetails.
                    _loyaltyView?.SetProgress(ViewModel?.LoyaltyDetails);
                    UpdateMoneyTransferViews();
                    break;

                case nameof(ViewModel.Beneficiaries):
                    UpdateBeneficiaries();
                    // Once the beneficiary list has arrived the walkthrough banner button is
                    // revealed, so the tooltip it opens has a list or add button to point at.
                    EnableGuidedWalkthroughBannerContinueButton();
                    break;

                case nameof(ViewModel.IsEligibleForGuidedWalkthrough):
                    // Started without awaiting because it reads secure storage asynchronously; the
                    // switch returns before that read finishes.
                    ShowGuidedWalkthroughOverlayAndUpdateGwBanner()
                        .FireAndForgetSafeAsync();
                    break;

                case nameof(ViewModel.IsFreeTransferEnabled):
                    _freeTransferBannerLayout.SetVisible(ViewModel.IsFreeTransferEnabled, false);
                    // Enabling free transfers also (re)starts the countdown, which itself exits
                    // unless an expiry date exists and the group is "A".
                    UpdateFreeTransferExpiryTimer();
                    break;

                case nameof(ViewModel.IsRemoveBeneficiaryStepEnabled):
                    UpdateContinueButtonText();
                    break;

                case nameof(ViewModel.GoldIncentiveTicketNumber):
                    UpdateGoldIncentiveTicketBanner();
                    break;
            }
        }

        /// <summary>
        /// Mirrors the base busy state onto the beneficiaries progress indicator, passing through
        /// the nullable flag unchanged.
        /// </summary>
        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);
            _beneficiariesProgressBar?.Show(isBusy);
        }

        /// <summary>
        /// Each handler bound here has a matching unbind in UnsubscribeFromViewEvents; keeping the
        /// two lists in step prevents duplicate handlers when the view is re-subscribed.
        /// </summary>
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _videoThumbnailImageView.BindClick(OnVideoThumbnailClick);
            _questionImageView.BindClick(PlayVideoClick);
            _guidedWalkthroughBannerContinueButton?.BindClick(OnGuidedWalkthroughBannerContinueButtonClick);
            _addBeneficiaryButton.BindClick(OnAddBeneficiaryButtonClick);

            // The scroll view and the watch-video layout are null-checked because they are
            // attached with plain event syntax, which would throw on a missing view.
            if (_mainNestedScrollView != null)
            {
                _mainNestedScrollView.ScrollChange += OnScrollChange;
            }

            if (_freeTransferWatchVideoLayout != null)
            {
                _freeTransferWatchVideoLayout.Click += FreeTransferWatchVideoLayout_Click;
            }

            _goldIncentiveTicketBanner.BindClick(OnGoldIncentiveTicketBannerClick);
        }

        /// <summary>
        /// Opens the free-transfer video screen through the view model command, fire-and-forget.
        /// </summary>
        void FreeTransferWatchVideoLayout_Click(object sender, System.EventArgs e)
        {
            ViewModel.NavigateToFreeTransferVideo.ExecuteAsync()
                .FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Always passes the International option type, whatever the destination; a missing view
        /// model makes the tap do nothing.
        /// </summary>
        void OnAddBeneficiaryButtonClick(object sender, System.EventArgs e)
        {
            var viewModel = ViewModel;
            if (viewModel == null) return;

            viewModel.AddBeneficiaryAsyncCommand.ExecuteAsync(MoneyTransferBeneficiaryOptionType.International)
                .FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Detaches in the same set as SubscribeToViewEvents, then lets the base detach its own
        /// handlers last.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            _videoThumbnailImageView.UnbindClick(OnVideoThumbnailClick);
            _questionImageView.UnbindClick(PlayVideoClick);
            _guidedWalkthroughBannerContinueButton?.UnbindClick(OnGuidedWalkthroughBannerContinueButtonClick);
            _addBeneficiaryButton.UnbindClick(OnAddBeneficiaryButtonClick);

            if (_mainNestedScrollView != null)
            {
                _mainNestedScrollView.ScrollChange -= OnScrollChange;
            }

            if (_freeTransferWatchVideoLayout != null)
            {
                _freeTransferWatchVideoLayout.Click -= FreeTransferWatchVideoLayout_Click;
            }

            _goldIncentiveTicketBanner.UnbindClick(OnGoldIncentiveTicketBannerClick);

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Rebinding restarts the countdown so a timer stopped in OnStop resumes when the view is
        /// bound again.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdateFreeTransferExpiryTimer();
        }

        /// <summary>
        /// Logs one scroll event carrying the screen, tab title and beneficiary count; for example
        /// with three beneficiaries the count value is "3", and it is null when the list is
        /// missing.
        /// </summary>
        void OnScrollChange(object sender, NestedScrollView.ScrollChangeEventArgs e)
        {
            if (!_hasScrolled)
            {
                var data = new Dictionary<string, string>
                {
                    { "ScreenName", ViewModel?.NavigationKey },
                    { "Screen Title", LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title") },
                    { "Tab Title", LocalizationHelpers.GetString("MyBeneficiaries") },
                    { "Beneficiary Count", ViewModel?.Beneficiaries?.Count.ToString() },
                };
                ViewModel?.EventTracker?.Log("v3_mt_screen_scroll", data);
                _hasScrolled = true;
            }

            // Below API 29 the media controller is hidden on scroll, presumably so it does
            // not float over scrolled content; newer versions leave it alone.
            if (!SdkVersionHelpers.RunningAboveApi29())
            {
                _videoPlayer?.HideMediaController();
            }
        }

        /// <summary>
        /// Opens the video fullscreen from the question icon, but does nothing when MT stories are
        /// enabled, when there is no view model, or when the command is not set; failures go to the
        /// view model's error handler.
        /// </summary>
        void PlayVideoClick(object sender, System.EventArgs e)
        {
            if (ViewModel == null || NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled) return;

            var playVideoFullscreenAsyncCommand = ViewModel.PlayVideoFullscreenAsyncCommand;
            if (playVideoFullscreenAsyncCommand == null) return;

            playVideoFullscreenAsyncCommand.ExecuteAsync()
                .FireAndForgetSafeAsync(ViewModel.ErrorHandler);
        }

        /// <summary>
        /// Uses a vertical linear layout. The offset decorator is added only when none exists yet,
        /// because adding it again on a repeated setup would stack spacing between rows.
        /// </summary>
        void SetupBeneficiariesRecyclerView()
        {
            if (_beneficiariesRecyclerView == null) return;

            var layoutManager = new LinearLayoutManager(Activity);
            _beneficiariesRecyclerView.SetLayoutManager(layoutManager);

            if (_beneficiariesOffsetDecorator == null)
            {
                _beneficiariesOffsetDecorator = new OffsetDecorator(Activity, 3);
                _beneficiariesRecyclerView.AddItemDecoration(_beneficiariesOffsetDecorator);
            }
        }

        /// <summary>
        /// Chooses which intro video, if any, to play. Both video views are hidden first, so a
        /// prior video disappears when conditions no longer hold.
        /// </summary>
        void UpdateMoneyTransferViews()
        {
            var moneyTransferVideoUrl = ViewModel?.MoneyTransferVideoUrl;

            // A missing LoyaltyDetails counts as a first transfer, so with a non-blank video URL
            // the money-transfer video would play.
            var isFirstTransfer = ViewModel?.LoyaltyDetails?.IsFirstTransfer ?? true;
            var hasMoneyTransferVideoUrl = !string.IsNullOrWhiteSpace(moneyTransferVideoUrl);
            var shouldPlayMoneyTransferVideo = isFirstTransfer && hasMoneyTransferVideoUrl;

            var isEligibleForGuidedWalkthrough = ViewModel?.IsEligibleForGuidedWalkthrough ?? false;

            _videoPlayer.SetVisible(false, false);
            _videoThumbnailImageView.SetVisible(false, false);
            // Videos are suppressed while the guided walkthrough is eligible or MT stories are on.
            // Otherwise the first-transfer video wins; for example, a returning user with
            // CanShowEhRatesAreBetterVideo true and a non-blank URL gets the rates video instead.
            if (!isEligibleForGuidedWalkthrough && !NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                var canShowEhRatesAreBetterVideo = ViewModel?.CanShowEhRatesAreBetterVideo ?? false;
                var ehRatesAreBetterVideoUrl = ViewModel?.EhRatesAreBetterVideoUrl;
                var hasEhRatesAreBetterVideoUrl = !string.IsNullOrWhiteSpace(ehRatesAreBetterVideoUrl);

                if (shouldPlayMoneyTransferVideo)
                {
                    _videoPlayer.SetVisible(true, false);
                    _videoPlayer?.PlayVideoFromUrl(ViewModel?.MoneyTransferVideoUrl);
                }
                else if (canShowEhRatesAreBetterVideo && hasEhRatesAreBetterVideoUrl)
                {
                    _videoPlayer.SetVisible(true, false);
                    _videoPlayer?.PlayVideoFromUrl(ViewModel?.EhRatesAreBetterVideoUrl);
                }
            }

            // This only hides the loyalty view; nothing in this method shows it again if the flag
            // later turns false.
            var isNoLoyaltyEnabled = ViewModel?.IsNoLoyaltyEnabled ?? false;
            if (isNoLoyaltyEnabled)
            {
                _loyaltyView.SetVisible(false, false);
            }
        }

        /// <summary>
        /// Makes the walkthrough banner's continue button visible; the banner itself stays as
        /// ShowGuidedWalkthroughOverlayAndUpdateGwBanner left it.
        /// </summary>
        void EnableGuidedWalkthroughBannerContinueButton()
        {
            var button = _guidedWalkthroughBannerContinueButton;
            if (button == null) return;

            button.SetVisible(true, false);
        }

        /// <summary>
        /// Rebuilds the list by creating a fresh adapter on every change instead of updating the
        /// existing one, so scroll position and row state are not carried over.
        /// </summary>
        void UpdateBeneficiaries()
        {
            if (_beneficiariesRecyclerView == null) return;

            var count = ViewModel?.Beneficiaries?.Count ?? 0;
            // The "select beneficiary" heading is shown only when at least one beneficiary exists;
            // a null list counts as zero and hides it.
            _selectBeneficiaryTextView.SetVisible(count > 0, false);

            var adapter = new MoneyTransferBeneficiariesAdapter(Activity);

            // The adapter receives the select and delete commands plus the destination from the
            // shared navigation parameters, so row taps act through the view model.
            adapter?.SetData(ViewModel?.Beneficiaries, ViewModel?.SelectBeneficiaryAsyncCommand, ViewModel?.DeleteBeneficiaryAsyncCommand, NavigationServiceParameters.MoneyTransfer.Destination);

            _beneficiariesRecyclerView.SetAdapter(adapter);
        }

        /// <summary>
        /// Swaps the thumbnail for the player and starts the money-transfer video URL, even if
        /// another video had been chosen by UpdateMoneyTransferViews.
        /// </summary>
        void OnVideoThumbnailClick(object sender, System.EventArgs e)
        {
            _videoThumbnailImageView.SetVisible(false, false);
            _videoPlayer.SetVisible(true, false);
            _videoPlayer?.PlayVideoFromUrl(ViewModel?.MoneyTransferVideoUrl);
        }

        /// <summary>
        /// Sets the localized banner text, skipping silently when the layout has no banner view.
        /// </summary>
        void SetupTransferBannerView()
        {
            var textView = _transferBannerTextView;
            if (textView == null) return;

            textView.SetText(LocalizationHelpers.GetString("MoneyTransfer_TransferMoneyBanner_Text"));
        }

        /// <summary>
        /// Three outcomes: not eligible does nothing; in the without-banner experiment the tooltip
        /// appears immediately and the shared in-walkthrough flag is set; otherwise the banner is
        /// shown and the tooltip opens only if secure storage does not yet say the walkthrough is
        /// done.
        /// </summary>
        async Task ShowGuidedWalkthroughOverlayAndUpdateGwBanner()
        {
            var isEligibleForGuidedWalkthrough = ViewModel?.IsEligibleForGuidedWalkthrough ?? false;
            if (!isEligibleForGuidedWalkthrough)
            {
                return;
            }
            else if (Globals.GuidedWalkthrough.IsInGwWithoutBannerExperiment)
            {
                ResetMTGuidedWalkthroughShownHistory();
                CreateAndShowTooltip();

                NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough = true;
                return;
            }

            _guidedWalkthroughBanner?.SetVisible(true, false);

            // The completion flag is read from secure storage under "IsMTGuidedWalkthroughDone",
            // defaulting to false when absent, so a first-time user proceeds to the tooltip.
            var secureStorage = BelteZo.Base.Bootstrap.Container.Current.Resolve<ISecureStorage>();
            var isMtGuidedWalkthroughDone = await secureStorage.GetBooleanAsync("IsMTGuidedWalkthroughDone", false);
            if (isMtGuidedWalkthroughDone)
            {
                // A finished walkthrough clears the shared in-walkthrough flag so later transfer
                // screens do not show their hints.
                NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough = false;
                return;
            }

            ResetMTGuidedWalkthroughShownHistory();
            CreateAndShowTooltip();

            // Records the walkthrough as started with (true, true); not awaited, so the tooltip is
            // already showing when this runs.
            GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(true, true)
                .FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Builds and shows the walkthrough tooltip over either the beneficiary list or the add
        /// button, then logs a seen event.
        /// </summary>
        void CreateAndShowTooltip()
        {
            // When a tooltip exists the null-coalescing returns its IsShowing result, so a visible
            // tooltip blocks a duplicate; when none exists the fallback is whether the view model
            // is null, which also exits.
            if (_tooltip?.IsShowing() ?? ViewModel == null) return;

            // Whether to point at the list or at the add button decides both the highlighted view
            // and the identifier used to look up hint text and narration audio.
            View viewToHighlight = ViewModel.CanHighlightBeneficiariesList ? _beneficiariesRecyclerView : _addBeneficiaryButton;
            var gravity = GravityFlags.Top;
            var identifier = ViewModel.CanHighlightBeneficiariesList ? "MoneyTransfer_Beneficiaries" : "AddBeneficiary_Main";
            // Narration audio is the first multimedia entry whose identifier matches; with no
            // match or no list the URL becomes empty.
            var audioUrl = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia?.FirstOrDefault(x => x.Identifier == identifier)?.Url ?? string.Empty;
            var hintText = GuidedWalkthroughHelpers.GetHintText(identifier, NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
            var hintDescriptionText = GuidedWalkthroughHelpers.GetHintDescriptionText(identifier, NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);

            // The tooltip is dismissible and has a close button; passing this fragment as the
            // external close listener is what routes user dismissal to OnClose.
            _tooltip = Tooltip.Make(
                               Context,
                               new[] { viewToHighlight },
                               hintText,
                               hintDescriptionText,
                               0)
                           .WithAudio(audioUrl, true, true)
                           .WithCustomSettings(new TooltipSettings
                           {
                               TextColor = Color.White,
                               Gravity = gravity
                           })
                           .WithOverlay(new OverlaySettings
                           {
                               HighlightRadius = 8,
                               HighlightShape = HighlightShapes.RectangularRounded,
                               IsMatchParent = true,
                               Offset = 0,
                               WindowBackgroundColor = Color.Black
                           })
                           .WithIndicator(new IndicatorSettings
                           {
                               Color = Color.Black,
                               Type = IndicatorType.ArrowHeadPopup
                           })
                           .WithAnimation()
                           .WithCloseButton(true)
                           .WithDismiss(true, true)
                           .WithExternalCloseListener(this)
                           .Setup();

            _tooltip?.Show();

            var data = new Dictionary<string, string> { { "Source", ViewModel?.NavigationKey ?? string.Empty } };
            ViewModel?.EventTracker?.Log("v2_transfer_gw_seen", data);
        }

        /// <summary>
        /// Manual start of the walkthrough from the banner: clears per-screen history, shows the
        /// tooltip and records the started status before logging the tap.
        /// </summary>
        void OnGuidedWalkthroughBannerContinueButtonClick(object sender, System.EventArgs e)
        {
            ResetMTGuidedWalkthroughShownHistory();
            CreateAndShowTooltip();
            GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(true, true)
                .FireAndForgetSafeAsync();

            ViewModel?.EventTracker?.Log("v2_transfer_gw_banner");
        }

        /// <summary>
        /// Clears the shared flags that record on which later transfer screens a walkthrough hint
        /// was already shown, so a restarted walkthrough shows each hint again.
        /// </summary>
        void ResetMTGuidedWalkthroughShownHistory()
        {
            Globals.GuidedWalkthrough.IsShownInPersonalDetailsScreen = false;
            Globals.GuidedWalkthrough.IsShownInSelectOptionScreen = false;
            Globals.GuidedWalkthrough.IsShownInIfscScreen = false;
            Globals.GuidedWalkthrough.IsShownInSelectBankScreen = false;
            Globals.GuidedWalkthrough.IsShownInSelectBankBranchScreen = false;
            Globals.GuidedWalkthrough.IsShownInAccountNumberScreen = false;
            Globals.GuidedWalkthrough.IsShownInReviewScreen = false;
            Globals.GuidedWalkthrough.IsShownInSendMoneyScreen = false;
            Globals.GuidedWalkthrough.IsShownInSummaryScreen = false;
            Globals.GuidedWalkthrough.IsShownInSelectMethodScreen = false;
        }

        /// <summary>
        /// Configures the add button's label, centring, icon and visibility; its text depends on
        /// the current remove-beneficiary setting.
        /// </summary>
        void SetupAddBeneficiaryButton()
        {
            if (_addBeneficiaryButton == null) return;

            UpdateContinueButtonText();
            _addBeneficiaryButton.SetButtonLayoutGravity(GravityFlags.Center);
            _addBeneficiaryButton.SetButtonLabelWidthParams(LinearLayout.LayoutParams.WrapContent);
            _addBeneficiaryButton.SetLeftDrawable(Resource.Drawable.arrow_right);
            _addBeneficiaryButton.SetVisible(true, false);
        }

        void UpdateContinueButtonText()
        {
            // Label is "SendMoney" when the remove-beneficiary step is enabled, otherwise
            // "EnterTransferDetails"; a missing view model counts as disabled.
            _addBeneficiaryButton.SetText(LocalizationHelpers.GetString(ViewModel?.IsRemoveBeneficiaryStepEnabled ?? false ? "SendMoney" : "EnterTransferDetails"));
        }

        /// <summary>
        /// Runs only with an expiry date and experiment group "A". It stops any running timer,
        /// creates one lazily with 1000 as its interval argument, and starts it, so repeated calls
        /// restart one timer rather than adding more.
        /// </summary>
        void UpdateFreeTransferExpiryTimer()
        {
            if (!Globals.MoneyTransfer.FreeTransferExpiryDate.HasValue ||
                !StringsHelpers.EqualsCI(Globals.MoneyTransfer.FreeTransferExpiryExperimentGroup, "A"))
            {
                return;
            }

            _expiryTimer?.Stop();

            _expiryTimer ??= new C3Timer(
                                        () =>
                                        {
                                            UpdateFreeTranferExpiryTimerText();
                                        }, 1000);
            _expiryTimer?.Start();
        }

        /// <summary>
        /// Asks the helper for the current countdown text and applies it only when non-blank, so
        /// the last shown value remains if the helper returns nothing.
        /// </summary>
        void UpdateFreeTranferExpiryTimerText()
        {
            var timerText = MoneyTransferHelpers.GetFreeTransferExpiryTimerText();
            if (!string.IsNullOrWhiteSpace(timerText))
            {
                _freeTransferTimerTextView.SetText(timerText);
            }
        }

        /// <summary>
        /// Opens the gold incentive ticket details through the view model command, fire-and-forget.
        /// </summary>
        void OnGoldIncentiveTicketBannerClick(object sender, System.EventArgs e)
        {
            ViewModel.NavigateToGoldIncentiveTicketDetails.ExecuteAsync().FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Writes the ticket number into its text view and shows the banner only for a non-blank
        /// number, so a cleared number hides it again.
        /// </summary>
        void UpdateGoldIncentiveTicketBanner()
        {
            if (ViewModel == null) return;

            var isGoldIncentiveTicketNumberValid = !string.IsNullOrWhiteSpace(ViewModel.GoldIncentiveTicketNumber);
            _goldIncentiveTicketNumberTextView.SetText(ViewModel.GoldIncentiveTicketNumber);
            _goldIncentiveTicketBanner.SetVisible(isGoldIncentiveTicketNumberValid , false);
        }

        #endregion
    }
}
