/*
 * Shows the referral invite screen with fixed title and instruction texts, a progress view that
 * appears once a referral exists or has been rewarded, and a video. When the view model raises
 * ReferralProgram, the progress is refreshed and the video from that data's URL is played.
 * CanContinue toggles the invite button, which starts disabled. The view model is set as the video
 * player's listener while subscribed and cleared on unsubscribe. The video is paused on pause, on
 * stop and before the invite command runs.
 */
using Java.Lang;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using BelteZo.Core.Modules.ReferralProgram;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.ReferralProgram
{
    [Activity(ScreenOrientation = ScreenOrientation.Landscape)]
    public class ReferralProgramInviteActivity : Base.ActivityBase<ReferralProgramInviteViewModel>
    {
        private TextView _titleTextView;
        private TextView _subtitleTextView;
        private TextView _instructionsTextView;
        private ButtonWithSpinner _inviteButton;
        private LinearLayout _referralProgressLayout;
        private ReferralProgramProgressView _referralProgramView;
        private TextView _referralProgramStatusTextView;
        private C3VideoPlayer _videoPlayer;

        protected override int LayoutId => Resource.Layout.referral_program_invite;

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.title_textView);
            _subtitleTextView = FindViewById<TextView>(Resource.Id.subtitle_textView);
            _instructionsTextView = FindViewById<TextView>(Resource.Id.instructions_textView);
            _inviteButton = FindViewById<ButtonWithSpinner>(Resource.Id.invite_button);
            _referralProgressLayout = FindViewById<LinearLayout>(Resource.Id.referralProgramLayout);
            _referralProgramView = FindViewById<ReferralProgramProgressView>(Resource.Id.referralProgramProgressView);
            _referralProgramStatusTextView = FindViewById<TextView>(Resource.Id.referralProgramStatusTextView);
            _videoPlayer = FindViewById<C3VideoPlayer>(Resource.Id.videoPlayer);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            SetupReferralProgramViews();
            // These repeat the title, subtitle and button texts already set in
            // SetupReferralProgramViews, this time with null checks. The instructions and status
            // texts come only from that method.
            _titleTextView?.SetText($"{LocalizationHelpers.GetString("ReferralProgram_InviteTitlePart1")} AED 100");
            _subtitleTextView?.SetText(LocalizationHelpers.GetString("ReferralProgram_InviteTitlePart2"));
            _inviteButton?.SetText(LocalizationHelpers.GetString("CTA_InviteFriends"));
            // The button starts disabled, and only a CanContinue change notification can enable
            // it.
            _inviteButton?.SetEnabled(false);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            _inviteButton?.BindClick(InviteClick);
            // The view model becomes the player's listener, so it must fit the listener type
            // SetListener takes. It is reset to null in UnsubscribeFromViewEvents so the player
            // stops calling it.
            _videoPlayer?.SetListener(ViewModel);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _inviteButton?.UnbindClick(InviteClick);
            _videoPlayer?.SetListener(null);
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(ViewModel.ReferralProgram):
                    UpdateReferralProgramProgress();
                    // Each ReferralProgram change starts playback from that data's VideoURL. A
                    // null program yields a null URL.
                    _videoPlayer?.PlayVideoFromUrl(ViewModel?.ReferralProgram?.VideoURL);
                    break;
                case nameof(ViewModel.CanContinue):
                    // A null view model counts as false, which keeps the button disabled.
                    _inviteButton?.SetEnabled(ViewModel?.CanContinue ?? false);
                    break;
            }
        }

        protected override void OnPause()
        {
            // Pausing here and again in OnStop keeps the video from playing on while the screen is
            // not in front. Both calls are null-guarded.
            _videoPlayer?.Pause();
            base.OnPause();
        }

        protected override void OnStop()
        {
            _videoPlayer?.Pause();
            base.OnStop();
        }

        private void InviteClick(object sender, System.EventArgs e)
        {
            // Pausing before the command starts stops playback as soon as invite is tapped. The
            // command's task is not awaited.
            _videoPlayer?.Pause();
            ViewModel?.InviteAsyncCommand?.ExecuteAsync();
        }

        private void UpdateReferralProgramProgress()
        {
            // Missing program data counts as zero referrals and not rewarded, which hides the
            // progress layout.
            var referralCount = ViewModel?.ReferralProgram?.ReferralCount ?? 0;
            var rewardedForReferral = ViewModel?.ReferralProgram?.RewardedForReferral ?? false;

            // The layout is visible when at least one referral exists or a reward was given. For
            // example, a count of 0 with rewarded true shows it, while a count of 0 with rewarded
            // false hides it.
            _referralProgressLayout?.SetVisible(referralCount > 0 || rewardedForReferral);
            // The whole program object, possibly null, is handed to the view, which draws the
            // progress from it.
            _referralProgramView?.SetProgress(ViewModel?.ReferralProgram);
        }

        private void SetupReferralProgramViews()
        {
            _titleTextView.SetText($"{LocalizationHelpers.GetString("ReferralProgram_InviteTitlePart1")} AED 100");
            _subtitleTextView.SetText(LocalizationHelpers.GetString("ReferralProgram_InviteTitlePart2"));
            _inviteButton.SetText(LocalizationHelpers.GetString("CTA_InviteFriends"));
            _referralProgramStatusTextView.SetText(LocalizationHelpers.GetString("ReferralProgram_InviteStatus"));
            _referralProgramView.Setup();

            // The format arguments fill placeholders in order: 3 into {0}, "AED" into {1} and 500
            // into {2}. The resource string decides which of them appear.
            var rewardText = string.Format(LocalizationHelpers.GetString("ReferralProgram_TitleDescription_Format"), 3, "AED", 500);
            var topText = SpannableHelpers.GetFormattedText(this, Resource.Font.opensans_semibold_webfont, rewardText, Resource.Color.green, 14, false);
            // This part starts with a space and uses the lowercased title part, so it reads on
            // after the top text. The two spans share the font and size argument 14, differ only
            // in green versus orange, and are concatenated into one formatted text.
            var bottomText = SpannableHelpers.GetFormattedText(this, Resource.Font.opensans_semibold_webfont, $" {LocalizationHelpers.GetString("ReferralProgram_InviteTitlePart1").ToLowerInvariant()} AED 100", Resource.Color.orange, 14, false);
            _instructionsTextView?.SetTextFormatted(SpannableHelpers.Concat(topText, bottomText));
        }
    }
}
