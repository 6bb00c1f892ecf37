/*
 * Shows referral-program progress as a cycle of three referrals. SetProgress either shows a help
 * card, when there are no referrals and no reward, or a progress row with a title and step views
 * marked complete. Setup must run before SetProgress: it looks up the child views through
 * FindControls and fills their static text and images in SetupControls. SetProgress uses those
 * fields directly.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Controls
{
    public class ReferralProgramProgressView : ConstraintLayout
    {
        private LinearLayout _referralProgramProgressLinearLayout;
        private ConstraintLayout _referralProgramHelpConstraintLayout;
        private TextView _referralProgramProgressTitleTextView;
        private TextView _referralProgramHelpTextView;
        private AppCompatImageView _referralProgramHelpImageView;
        private List<AppCompatImageView> _imageViews;
        private List<LinearLayout> _linearLayouts;
        private TextView _referralProgramCompleteTextView;
        private AppCompatImageView _referralProgramCompleteImageView;
        private LinearLayout _referralProgramCompleteLinearLayout;
        private TextView _moreTextView;
        private Context _context;
        #region Ctor

        public ReferralProgramProgressView(Context context) : base(context)
        {
            Initialize(context);
        }

        public ReferralProgramProgressView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public ReferralProgramProgressView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        #endregion

        public void Setup()
        {
            FindControls();
            SetupControls();
        }

        public void SetProgress(ReferralProgram referralProgram)
        {
            ResetProgress();
            
            var referralCount = referralProgram?.ReferralCount ?? 0;
            var isRewarded = referralProgram?.RewardedForReferral ?? false;

            // Any referral or a past reward shows the progress row. Otherwise the help card is
            // shown instead.
            var shown = referralCount > 0 || isRewarded;
            
            _referralProgramHelpConstraintLayout.SetVisible(!shown, false);
            _referralProgramProgressLinearLayout.SetVisible(shown, false);

            // Progress counts within the current cycle of three. For example, 4 referrals give mod
            // 1, so 2 invitations are left and the plural text is formatted with 2. 3 referrals
            // give mod 0, so 3 invitations are left and no step is marked.
            var referralCountMod3 = referralCount % 3;
            var invitationsToSend = 3 - referralCountMod3;
            var progressInvitationsToSend = LocalizationHelpers.GetString("ReferralProgram_Progress_InvitationsToSend_One");
            if (invitationsToSend > 1)
            {
                progressInvitationsToSend = string.Format(LocalizationHelpers.GetString("ReferralProgram_Progress_InvitationsToSend_More"), invitationsToSend);
            }
            // The trailing space separates the two spans once they are concatenated.
            progressInvitationsToSend = $"{progressInvitationsToSend} ";
            var progressTitlePart1 = SpannableHelpers.GetFormattedText(Context, AppResources.TitleFontRegularResId, progressInvitationsToSend, AppResources.TextRaven, 16, false);
            var progressTitlePart2 = SpannableHelpers.GetFormattedText(Context, AppResources.TitleFontRegularResId, string.Format("{0} {1} {2}!", LocalizationHelpers.GetString("ReferralProgram_Get"), "AED", 100), AppResources.TextMango, 16, false);
            UIHelpers.SetTextFormatted(_referralProgramProgressTitleTextView, SpannableHelpers.Concat(progressTitlePart1, progressTitlePart2));

            var hasPartialCycle = referralCountMod3 > 0;
            if (shown && hasPartialCycle)
            {
                // Marks the first referralCountMod3 steps complete, which is at most two.
                for (var i = 0; i < referralCountMod3; i++)
                {
                    SetStepComplete(i, true);
                }
            }
        }

        #region Initialize

        private void Initialize(Context context)
        {
            _context = context;
            Inflate(context, Resource.Layout.referral_program_progress_view, this);
        }

        private void FindControls()
        {
            _referralProgramProgressTitleTextView = FindViewById<TextView>(Resource.Id.referralProgramProgressTitleTextView);
            _referralProgramProgressLinearLayout = FindViewById<LinearLayout>(Resource.Id.referralProgramProgressLinearLayout);
            _referralProgramHelpConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.referralProgramHelpConstraintLayout);
            _referralProgramHelpImageView = FindViewById<AppCompatImageView>(Resource.Id.referralProgramHelpImageView);
            _referralProgramHelpTextView = FindViewById<TextView>(Resource.Id.referralProgramHelpTextView);
            _referralProgramCompleteTextView = FindViewById<TextView>(Resource.Id.referralProgramCompleteTextView);
            _referralProgramCompleteImageView = FindViewById<AppCompatImageView>(Resource.Id.referralProgramCompleteImageView);
            _referralProgramCompleteLinearLayout = FindViewById<LinearLayout>(Resource.Id.referralProgramCompleteLinearLayout);
            _moreTextView = FindViewById<TextView>(Resource.Id.moreTextView);
        }

        private void SetupControls()
        {
            // Both sections start hidden until SetProgress chooses one.
            _referralProgramProgressLinearLayout.SetVisible(false, false);
            _referralProgramHelpConstraintLayout.SetVisible(false, false);
            SetupReferralProgramHelp();
            SetupStepViews();
            SetupReferralProgramCompleteViews();
            ResetProgress();
        }

        private void SetupReferralProgramHelp()
        {
            // Turns the "&gt;" entity in the localized string into a plain ">".
            var more = LocalizationHelpers.GetString("ReferralProgram_CardMoreButton").Replace("&gt;", ">");
            UIHelpers.SetText(_moreTextView, more ?? "");
            _referralProgramHelpImageView.SetImageResourceEx(_context, Resource.Drawable.ic_referral_program, 0, 0);
            if (_referralProgramHelpTextView == null)
            {
                return;
            }
            var helpTitlePart1 = SpannableHelpers.GetFormattedText(Context, AppResources.TitleFontRegularResId, LocalizationHelpers.GetString("ReferralProgram_InviteTitlePart1"), AppResources.TextRaven, 18, false);
            var helpTitlePart2 = SpannableHelpers.GetFormattedText(Context, AppResources.TitleFontRegularResId, $" {"AED"} {100}{Environment.NewLine}", AppResources.TextMango, 18, false);
            var helpTitlePart3 = SpannableHelpers.GetFormattedText(Context, AppResources.TitleFontRegularResId, LocalizationHelpers.GetString("ReferralProgram_CardTitle"), AppResources.TextRaven, 18, false);
            UIHelpers.SetTextFormatted(_referralProgramHelpTextView, SpannableHelpers.Concat(helpTitlePart1, helpTitlePart2, helpTitlePart3));
        }

        private void SetupStepViews()
        {
            // Only views found in the layout are added, so list positions follow step order only
            // while both steps are present.
            _linearLayouts = new List<LinearLayout>();
            var linearLayoutStep1 = FindViewById<LinearLayout>(Resource.Id.linearLayoutStep1);
            if (linearLayoutStep1 != null)
            {
                _linearLayouts.Add(linearLayoutStep1);
            }
            var linearLayoutStep2 = FindViewById<LinearLayout>(Resource.Id.linearLayoutStep2);
            if (linearLayoutStep2 != null)
            {
                _linearLayouts.Add(linearLayoutStep2);
            }
            _imageViews = new List<AppCompatImageView>();
            var imageViewStep1 = FindViewById<AppCompatImageView>(Resource.Id.imageViewStep1);
            if (imageViewStep1 != null)
            {
                _imageViews.Add(imageViewStep1);
            }
            var imageViewStep2 = FindViewById<AppCompatImageView>(Resource.Id.imageViewStep2);
            if (imageViewStep2 != null)
            {
                _imageViews.Add(imageViewStep2);
            }
        }

        private void SetupReferralProgramCompleteViews()
        {
            _referralProgramCompleteLinearLayout.SetBackgroundResource(Resource.Drawable.background_rounded_corners_stroke_mango);
            _referralProgramCompleteImageView?.SetImageResourceEx(_context, Resource.Drawable.ic_diamond_1_bonus, 0, 0);
            var getText = SpannableHelpers.GetFormattedText(Context, AppResources.TitleFontMediumResId, "Get " + Environment.NewLine, AppResources.TextSun, 12, false);
            var bonusText = SpannableHelpers.GetFormattedText(Context, AppResources.TitleFontRegularResId, string.Format("AED {0}", 100), AppResources.TextSun, 16, false);
            UIHelpers.SetTextFormatted(_referralProgramCompleteTextView, SpannableHelpers.Concat(getText, bonusText));
        }

        #endregion
        
        /// <summary>
        /// Walks three step indexes. SetStepComplete touches only indexes the range check accepts
        /// for each list.
        /// </summary>
        private void ResetProgress()
        {
            const int referralProgramSteps = 3;
            for (var i = 0; i < referralProgramSteps; i ++)
            {
                SetStepComplete(i, false);
            }
        }

        private void SetStepComplete(int i, bool complete)
        {
            var isIndexInRangeLinearLayouts = EnumerableHelpers.IsIndexInRange(i, _linearLayouts?.Count);
            if (isIndexInRangeLinearLayouts)
            {
                // A complete step gets the filled background and a checkmark. An incomplete step
                // gets the outlined background and the gift icon.
                _linearLayouts[i]?.SetBackgroundResource(complete ? Resource.Drawable.background_rounded_corners_mango : Resource.Drawable.background_rounded_corners_stroke_mango);
            }

            var isIndexImageViews = EnumerableHelpers.IsIndexInRange(i, _imageViews?.Count);
            if (isIndexImageViews)
            {
                _imageViews[i]?.SetImageResourceEx(_context, complete ? Resource.Drawable.ic_checkmark : Resource.Drawable.ic_mystery_gift, 0, 0);
            }
        }
    }
}
