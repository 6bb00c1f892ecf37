/*
 * Shows a customer's money-transfer loyalty state as one of three panels: a first-transfer-free
 * banner, a reward-earned banner, or a row of numbered steps with the completed ones ticked. The
 * constructors only cache two text colors and inflate the layout into this view. Setup must run
 * next, because it looks up the child views and fills the three step lists that SetProgress and
 * the highlight helpers read by index. SetProgress hides everything and returns on null. Otherwise
 * it shows the panel that fits the record, resets all steps to their inactive look, then
 * highlights the first LoyaltyCount of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using Java.Lang;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Helpers;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Localization;

namespace BelteZo.Droid.Controls
{
    public class LoyaltyView : ConstraintLayout
    {
        #region Private Fields

        private ConstraintLayout _loyaltyProgressLayout;
        private ConstraintLayout _loyaltyFreeTransferLayout;
        private TextView _loyaltyProgressTitleTextView;
        private TextView _loyaltyFreeTransferFirstLineTextView;
        private TextView _loyaltyFreeTransferSecondLineTextView;
        private AppCompatImageView _loyaltyProgressIcon;
        private AppCompatImageView _loyaltyFreeTransferImage;

        /// <summary>
        /// Parallel lists filled in step order, so index i is step i+1 in each. A view missing from
        /// the layout is skipped, which shifts every later index in that list. Five layouts and
        /// five texts are looked up, but only four images.
        /// </summary>
        private List<TextView> _textViews;
        private List<AppCompatImageView> _imageViews;
        private List<LinearLayout> _linearLayouts;

        /// <summary>
        /// Cached once in Initialize and reused by every highlight and reset pass.
        /// </summary>
        private Color _loyaltyCountActiveTextColor;
        private Color _loyaltyCountInactiveTextColor;

        private Context _context;

        #endregion Private Fields

        #region Constructors

        public LoyaltyView(Context context) : base(context)
        {
            Initialize(context);
        }

        public LoyaltyView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public LoyaltyView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Shared by all three constructors. It only prepares colors and inflates, and leaves view
        /// lookup to Setup.
        /// </summary>
        private void Initialize(Context context)
        {
            _context = context;

            _loyaltyCountActiveTextColor = ResourceHelpers.GetColor(_context, Resource.Color.loyalty_count_text_active);
            _loyaltyCountInactiveTextColor = ResourceHelpers.GetColor(_context, Resource.Color.color_7f0600a0);

            // Passing this as the root attaches the layout's children to this view, which is what
            // lets the later FindViewById calls find them.
            Inflate(context, Resource.Layout.LoyaltyView, this);
        }

        #endregion Private Methods

        #region Public Methods

        public void Setup()
        {
            // New lists on each call, so running Setup again does not add the same steps twice.
            _textViews = new List<TextView>();
            _imageViews = new List<AppCompatImageView>();
            _linearLayouts = new List<LinearLayout>();

            FindControls();

            _loyaltyProgressLayout.SetVisible(false, false);
            _loyaltyFreeTransferLayout.SetVisible(false, false);

            // Starts with the not-free icon and every step reset to inactive before any progress
            // is known.
            _loyaltyProgressIcon.SetImageResourceEx(_context, Resource.Drawable.loyalty_icon_transfer_not_free, 0, 0);
            RefreshHightlightedViews();
        }

        private void FindControls()
        {
            _loyaltyProgressTitleTextView = FindViewById<TextView>(Resource.Id.loyaltyview_progress_title);
            _loyaltyProgressLayout = FindViewById<ConstraintLayout>(Resource.Id.loyaltyview_progress);
            _loyaltyProgressIcon = FindViewById<AppCompatImageView>(Resource.Id.loyaltyview_icon);

            _loyaltyFreeTransferLayout = FindViewById<ConstraintLayout>(Resource.Id.loyaltyview_loyalty);
            _loyaltyFreeTransferImage = FindViewById<AppCompatImageView>(Resource.Id.loyaltyview_loyalty_image);
            _loyaltyFreeTransferFirstLineTextView = FindViewById<TextView>(Resource.Id.loyaltyview_loyalty_title);
            _loyaltyFreeTransferSecondLineTextView = FindViewById<TextView>(Resource.Id.loyaltyview_loyalty_title_details);

            // These helpers append to the lists created in Setup, so they must run after those
            // lists exist.
            FindTextViews();
            FindImageViews();
            FindLinearLayouts();
        }

        private void FindLinearLayouts()
        {
            var loyaltyStep1Layout = FindViewById<LinearLayout>(Resource.Id.loyaltyview_progress_step_1);
            if (loyaltyStep1Layout != null)
            {
                _linearLayouts.Add(loyaltyStep1Layout);
            }

            var loyaltyStep2Layout = FindViewById<LinearLayout>(Resource.Id.loyaltyview_progress_step_2);
            if (loyaltyStep2Layout != null)
            {
                _linearLayouts.Add(loyaltyStep2Layout);
            }

            var loyaltyStep3Layout = FindViewById<LinearLayout>(Resource.Id.loyaltyview_progress_step_3);
            if (loyaltyStep3Layout != null)
            {
                _linearLayouts.Add(loyaltyStep3Layout);
            }

            var loyaltyStep4Layout = FindViewById<LinearLayout>(Resource.Id.loyaltyview_progress_step_4);
            if (loyaltyStep4Layout != null)
            {
                _linearLayouts.Add(loyaltyStep4Layout);
            }

            var loyaltyStep5Layout = FindViewById<LinearLayout>(Resource.Id.loyaltyview_progress_step_5);
            if (loyaltyStep5Layout != null)
            {
                _linearLayouts.Add(loyaltyStep5Layout);
            }
        }

        private void FindImageViews()
        {
            var loyaltyStep1Image = FindViewById<AppCompatImageView>(Resource.Id.loyaltyview_progress_step_1_image);
            if (loyaltyStep1Image != null)
            {
                _imageViews.Add(loyaltyStep1Image);
            }

            var loyaltyStep2Image = FindViewById<AppCompatImageView>(Resource.Id.loyaltyview_progress_step_2_image);
            if (loyaltyStep2Image != null)
            {
                _imageViews.Add(loyaltyStep2Image);
            }

            var loyaltyStep3Image = FindViewById<AppCompatImageView>(Resource.Id.loyaltyview_progress_step_3_image);
            if (loyaltyStep3Image != null)
            {
                _imageViews.Add(loyaltyStep3Image);
            }

            var loyaltyStep4Image = FindViewById<AppCompatImageView>(Resource.Id.loyaltyview_progress_step_4_image);
            if (loyaltyStep4Image != null)
            {
                _imageViews.Add(loyaltyStep4Image);
            }
        }

        private void FindTextViews()
        {
            var loyaltyStep1TextView = FindViewById<TextView>(Resource.Id.loyaltyview_progress_step_1_text);
            if (loyaltyStep1TextView != null)
            {
                // Steps 1 to 4 show their digit, while step 5 gets a localized label.
                loyaltyStep1TextView.SetText("1");
                _textViews.Add(loyaltyStep1TextView);
            }

            var loyaltyStep2TextView = FindViewById<TextView>(Resource.Id.loyaltyview_progress_step_2_text);
            if (loyaltyStep2TextView != null)
            {
                loyaltyStep2TextView.SetText("2");
                _textViews.Add(loyaltyStep2TextView);
            }

            var loyaltyStep3TextView = FindViewById<TextView>(Resource.Id.loyaltyview_progress_step_3_text);
            if (loyaltyStep3TextView != null)
            {
                loyaltyStep3TextView.SetText("3");
                _textViews.Add(loyaltyStep3TextView);
            }

            var loyaltyStep4TextView = FindViewById<TextView>(Resource.Id.loyaltyview_progress_step_4_text);
            if (loyaltyStep4TextView != null)
            {
                loyaltyStep4TextView.SetText("4");
                _textViews.Add(loyaltyStep4TextView);
            }

            var loyaltyStep5TextView = FindViewById<TextView>(Resource.Id.loyaltyview_progress_step_5_text);
            if (loyaltyStep5TextView != null)
            {
                // Localized no-fee text, a space and a line break, then the localized transfer
                // word with any trailing colons removed.
                loyaltyStep5TextView.SetText($"{LocalizationHelpers.GetString("ServiceFees_No_Fee")} {Environment.NewLine}{LocalizationHelpers.GetString("Transfer").TrimEnd(':')}");
                _textViews.Add(loyaltyStep5TextView);
            }
        }

        public void SetProgress(MoneyTransferLoyaltyDetails loyaltyProgress)
        {
            // Both panels are hidden first, so a null record leaves nothing visible.
            _loyaltyProgressLayout.SetVisible(false, false);
            _loyaltyFreeTransferLayout.SetVisible(false, false);

            if (loyaltyProgress == null)
            {
                return;
            }

            _loyaltyProgressLayout.SetVisible(true, false);
            _loyaltyFreeTransferLayout.SetVisible(true, false);
            // Steps are reset to inactive on every call, so highlights from an earlier, higher
            // count do not linger.
            RefreshHightlightedViews();

            // A first transfer is checked before the loyalty flag. In either case only the banner
            // panel shows and the step highlighting is skipped.
            if (loyaltyProgress.IsFirstTransfer)
            {
                _loyaltyProgressLayout.SetVisible(false, false);
                SetFirstFreeTransferText();
                _loyaltyFreeTransferImage.SetImageResourceEx(_context, Resource.Drawable.loyalty_icon_first_transfer_free, 0, 0);
                return;
            }

            if (loyaltyProgress.IsLoyalty)
            {
                _loyaltyProgressLayout.SetVisible(false, false);
                SetProgressFreeTransferText();
                _loyaltyFreeTransferImage.SetImageResourceEx(_context, Resource.Drawable.loyalty_icon_first_transfer_free_no_text, 0, 0);
                return;
            }

            // Neither flag is set, so only the step progress panel stays visible.
            _loyaltyFreeTransferLayout.SetVisible(false, false);

            // Four steps lead to the reward. With LoyaltyCount 3, remaining is 1 and the one-left
            // message is used; with LoyaltyCount 1, remaining is 3 and the general message is
            // used. The chosen message gets a trailing space and serves as a format string with
            // remaining as argument 0.
            var remaining = 4 - loyaltyProgress.LoyaltyCount;
            var remainingMessage = remaining == 1 ? LocalizationHelpers.GetString("Loyalty_Progress_OneLeft") : LocalizationHelpers.GetString("Loyalty_Progress");

            if (_loyaltyProgressTitleTextView != null)
            {
                // The count message in the active color is followed by the reward text in
                // mid_teal, both at size 16, joined into one span sequence.
                var progressMessageFormattedText1 = _context.GetFormattedText(
                    Resource.Font.Inter_Medium,
                    $"{string.Format($"{remainingMessage} ", remaining)}",
                    Resource.Color.loyalty_count_text_active,
                    textSize: 16);


                var progressMessageFormattedText2 = _context.GetFormattedText(
                    Resource.Font.Inter_Medium,
                    LocalizationHelpers.GetString("Loyalty_Progress_Reward"),
                    Resource.Color.mid_teal,
                    textSize: 16);
                _loyaltyProgressTitleTextView.TextFormatted = SpannableHelpers.Concat(progressMessageFormattedText1, progressMessageFormattedText2);
            }

            // With LoyaltyCount 3, steps 1 to 3 are ticked and step 4 stays inactive.
            HightlightViews(loyaltyProgress.LoyaltyCount);
        }

        /// <summary>
        /// Highlights indexes 0 to maxIndex-1, but only where all three lists have an entry. With
        /// four images collected, index 4 and beyond are left alone, and a maxIndex of zero or less
        /// highlights nothing.
        /// </summary>
        private void HightlightViews(int maxIndex)
        {
            for (int i = 0; i < maxIndex; i++)
            {
                var hasLayout = EnumerableHelpers.IsIndexInRange(i, _linearLayouts?.Count);
                var hasText = EnumerableHelpers.IsIndexInRange(i, _textViews?.Count);
                var hasImage = EnumerableHelpers.IsIndexInRange(i, _imageViews?.Count);

                if (hasLayout && hasText && hasImage)
                {
                    HighlightStep(_linearLayouts[i], _textViews[i], _imageViews[i]);
                }
            }
        }

        /// <summary>
        /// Layout and text are null-checked but the image is used directly. The lists hold no nulls
        /// because the Find helpers skip missing views.
        /// </summary>
        private void HighlightStep(LinearLayout stepLayout, TextView stepText, AppCompatImageView stepImage)
        {
            if (stepLayout != null)
            {
                stepLayout.SetBackgroundResource(Resource.Drawable.loyalty_count_layout_background_active);
            }

            if (stepText != null)
            {
                stepText.SetTextColor(_loyaltyCountActiveTextColor);
            }

            stepImage.SetImageResourceEx(_context, Resource.Drawable.loyalty_icon_check, 0, 0);
        }

        /// <summary>
        /// Puts every collected step back to the inactive background, the inactive text color and
        /// the question-mark icon. A list that Setup has not yet created is skipped.
        /// </summary>
        private void RefreshHightlightedViews()
        {
            if (_linearLayouts != null)
            {
                foreach (var linearLayout in _linearLayouts)
                {
                    linearLayout.SetBackgroundResource(Resource.Drawable.loyalty_count_layout_background_inactive);
                }
            }

            if (_textViews != null)
            {
                foreach (var textView in _textViews)
                {
                    textView.SetTextColor(_loyaltyCountInactiveTextColor);
                }
            }

            if (_imageViews != null)
            {
                foreach (var imageView in _imageViews)
                {
                    imageView.SetImageResourceEx(_context, Resource.Drawable.loyalty_icon_question_mark, 0, 0);
                }
            }
        }

        /// <summary>
        /// Builds the first-transfer banner: "1" at size 16, "st" at size 10, then the transfer
        /// text and the free text, the free text in its own color. The joined text is then passed
        /// through SuperScriptText with the same "st" piece.
        /// </summary>
        private void SetFirstFreeTransferText()
        {
            if (_loyaltyFreeTransferFirstLineTextView != null)
            {
                var firstLineFormattedText1 = _context.GetFormattedText(
                    Resource.Font.Inter_Medium,
                    "1",
                    Resource.Color.loyalty_count_text_active,
                    textSize: 16);

                var firstLineFormattedText2 = _context.GetFormattedText(
                    Resource.Font.Inter_Medium,
                    "st",
                    Resource.Color.loyalty_count_text_active,
                    textSize: 10);

                var firstLineFormattedText3 = _context.GetFormattedText(
                    Resource.Font.Inter_Medium,
                    $" {Strings.Loyalty_Transfer}",
                    Resource.Color.loyalty_count_text_active,
                    textSize: 16);

                var firstLineFormattedText4 = _context.GetFormattedText(
                    Resource.Font.Inter_Medium,
                    $" {Strings.Loyalty_Free}",
                    Resource.Color.color_7f0602ca,
                    textSize: 16);

                var firstLineFormattedText = SpannableHelpers.Concat(new ICharSequence[]
                {
                    firstLineFormattedText1,
                    firstLineFormattedText2,
                    firstLineFormattedText3,
                    firstLineFormattedText4,
                });

                firstLineFormattedText = firstLineFormattedText.SuperScriptText("st");

                _loyaltyFreeTransferFirstLineTextView.SetTextFormatted(firstLineFormattedText);
            }

            // The second line follows the same pattern at smaller sizes: the plus text, "th" at
            // size 8, then the free-transfer text, all in the inactive color.
            if (_loyaltyFreeTransferSecondLineTextView != null)
            {
                var secondLineFormattedText1 = _context.GetFormattedText(
                    Resource.Font.Inter_Regular,
                    Strings.Loyalty_Plus,
                    Resource.Color.loyalty_count_text_inactive,
                    textSize: 12);

                var secondLineFormattedText2 = _context.GetFormattedText(
                    Resource.Font.Inter_Regular,
                    "th",
                    Resource.Color.loyalty_count_text_inactive,
                    textSize: 8);

                var secondLineFormattedText3 = _context.GetFormattedText(
                    Resource.Font.Inter_Regular,
                    $" {Strings.Loyalty_MoneyTransferFree}",
                    Resource.Color.loyalty_count_text_inactive,
                    textSize: 12);

                var secondLineFormattedText = SpannableHelpers.Concat(new ICharSequence[]
                {
                    secondLineFormattedText1,
                    secondLineFormattedText2,
                    secondLineFormattedText3,
                });

                secondLineFormattedText = secondLineFormattedText.SuperScriptText("th");

                _loyaltyFreeTransferSecondLineTextView.SetTextFormatted(secondLineFormattedText);
            }
        }

        /// <summary>
        /// Reward banner: a congratulations line, then a second line that pairs the got text with
        /// the one-free-transfer text in mid_teal.
        /// </summary>
        private void SetProgressFreeTransferText()
        {
            if (_loyaltyFreeTransferFirstLineTextView != null)
            {
                var firstLineFormattedText1 = _context.GetFormattedText(
                    Resource.Font.Inter_Medium,
                    Strings.CreateAccount_Congratulations,
                    Resource.Color.loyalty_count_text_active,
                    textSize: 16);

                _loyaltyFreeTransferFirstLineTextView.SetTextFormatted(firstLineFormattedText1);
            }

            if (_loyaltyFreeTransferSecondLineTextView != null)
            {
                var firstLineFormattedText1 = _context.GetFormattedText(
                    Resource.Font.Inter_Medium,
                    Strings.Loyalty_YouGot,
                    Resource.Color.loyalty_count_text_active,
                    textSize: 16);

                var firstLineFormattedText2 = _context.GetFormattedText(
                    Resource.Font.Inter_Medium,
                    $" {Strings.Loyalty_1FreeTransfer}",
                    Resource.Color.mid_teal,
                    textSize: 16);

                var firstLineFormattedText = SpannableHelpers.Concat(new ICharSequence[]
                {
                    firstLineFormattedText1,
                    firstLineFormattedText2,
                });

                _loyaltyFreeTransferSecondLineTextView.SetTextFormatted(firstLineFormattedText);
            }
        }
        #endregion Public Methods
    }
}
