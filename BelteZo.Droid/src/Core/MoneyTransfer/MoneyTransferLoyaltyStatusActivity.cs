/*
 * Shows a money-transfer loyalty screen with a row of step markers that fill in as the loyalty
 * count grows, a counter of transfers still needed, and a two-line message about the free
 * transfer. FindControls looks up the views once and collects the step layouts, labels and icons
 * into lists kept in layout order. SetupControls loads the active and inactive colors and sets the
 * fixed texts. Each time the view model reports a change to LoyaltyDetails, SetProgress resets
 * every step to inactive, highlights the first LoyaltyCount steps with a bounce, and chooses the
 * free-transfer message. The TextSwitcher title builds its child text views through MakeView,
 * since this activity is its factory.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using Java.Lang;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Switcher = Android.Widget.ViewSwitcher;
using SpringAnimation = AndroidX.DynamicAnimation.SpringAnimation;
using DynamicAnimation = AndroidX.DynamicAnimation.DynamicAnimation;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    /// <summary>
    /// Portrait-only activity bound to MoneyTransferLoyaltyStatusViewModel. It implements the
    /// ViewSwitcher factory interface so the title switcher can create its own text views.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferLoyaltyStatusActivity : ActivityBase<MoneyTransferLoyaltyStatusViewModel>, Switcher.IViewFactory
    {
        private ConstraintLayout _loyaltyProgressLayout;
        private ConstraintLayout _loyaltyFreeTransferLayout;

        private TextSwitcher _loyaltyProgressTitleTextView;
        private TextView _doTextView;
        private TextView _moreTransferTextview;
        private TextView _loyaltyProgressDescriptionTextView;

        private TextView _loyaltyFreeTransferFirstLineTextView;
        private TextView _loyaltyFreeTransferSecondLineTextView;

        private AppCompatImageView _loyaltyProgressIcon;
        private AppCompatImageView _loyaltyFreeTransferImage;

        /// <summary>
        /// The three lists are matched by position, so index i stands for the same step in each,
        /// and HightlightViews reads all three with one index. Views missing from the layout are
        /// skipped rather than stored as null, which shifts later entries down one place.
        /// </summary>
        private List<TextView> _textViews;
        private List<AppCompatImageView> _imageViews;
        private List<LinearLayout> _linearLayouts;

        /// <summary>
        /// Label colors for reached and not-reached steps, read by HighlightStep and
        /// RefreshHightlightedViews.
        /// </summary>
        private Color _loyaltyCountActiveTextColor;
        private Color _loyaltyCountInactiveTextColor;

        protected override int LayoutId => Resource.Layout.activityMoneyTransferLoyaltyStatus;

        protected override void SetupControls()
        {
            base.SetupControls();

            _loyaltyCountActiveTextColor = ResourceHelpers.GetColor(this, Resource.Color.blueTxt);
            _loyaltyCountInactiveTextColor = ResourceHelpers.GetColor(this, Resource.Color.color8);

            // Shows the progress section with a default description and icon before any loyalty
            // data arrives. SetProgress hides it again if the details turn out to be null.
            _loyaltyProgressLayout?.SetVisible();
            _loyaltyProgressDescriptionTextView?.SetText(LocalizationHelpers.GetString(nameof(Strings.MT_ReferralProgram_GetReward)));
            _loyaltyProgressIcon?.SetImageResourceEx(this, Resource.Drawable.default_user);

            ContinueButton.SetText(LocalizationHelpers.GetString(nameof(Strings.Next)));
        }

        protected override void FindControls()
        {
            base.FindControls();

            _loyaltyProgressTitleTextView = FindViewById<TextSwitcher>(Resource.Id.tv_loyalty_progress_title_text);
            _doTextView = FindViewById<TextView>(Resource.Id.tv_do_text);
            _moreTransferTextview = FindViewById<TextView>(Resource.Id.tv_more_transfers);
            _loyaltyProgressDescriptionTextView = FindViewById<TextView>(Resource.Id.tv_loyalty_progress_description);
            _loyaltyProgressLayout = FindViewById<ConstraintLayout>(Resource.Id.clayout_loyalty_progress);
            _loyaltyProgressIcon = FindViewById<AppCompatImageView>(Resource.Id.iv_loyalty_progress_icon);

            _loyaltyFreeTransferLayout = FindViewById<ConstraintLayout>(Resource.Id.clayout_loyalty_free_transfer);
            _loyaltyFreeTransferImage = FindViewById<AppCompatImageView>(Resource.Id.iv_loyalty_free_transfer);
            _loyaltyFreeTransferFirstLineTextView = FindViewById<TextView>(Resource.Id.tv_loyalty_first_line);
            _loyaltyFreeTransferSecondLineTextView = FindViewById<TextView>(Resource.Id.tv_loyalty_second_line);

            // FindTextViews has to run first because it creates all three lists, while
            // FindImageViews and FindLinearLayouts only add to them.
            FindTextViews();
            FindImageViews();
            FindLinearLayouts();
        }

        /// <summary>
        /// Collects five step backgrounds, one more than the four icons that FindImageViews
        /// collects.
        /// </summary>
        private void FindLinearLayouts()
        {
            var linearLayout1 = FindViewById<LinearLayout>(Resource.Id.ll_step_1);
            if (linearLayout1 != null)
            {
                _linearLayouts.Add(linearLayout1);
            }

            var linearLayout2 = FindViewById<LinearLayout>(Resource.Id.ll_step_2);
            if (linearLayout2 != null)
            {
                _linearLayouts.Add(linearLayout2);
            }

            var linearLayout3 = FindViewById<LinearLayout>(Resource.Id.ll_step_3);
            if (linearLayout3 != null)
            {
                _linearLayouts.Add(linearLayout3);
            }

            var linearLayout4 = FindViewById<LinearLayout>(Resource.Id.ll_step_4);
            if (linearLayout4 != null)
            {
                _linearLayouts.Add(linearLayout4);
            }

            var linearLayout5 = FindViewById<LinearLayout>(Resource.Id.ll_step_5);
            if (linearLayout5 != null)
            {
                _linearLayouts.Add(linearLayout5);
            }
        }

        /// <summary>
        /// Only four step icons are looked up, so at most four steps can pass the three-list check
        /// in HightlightViews, even though five layouts and labels are collected.
        /// </summary>
        private void FindImageViews()
        {
            var imageView1 = FindViewById<AppCompatImageView>(Resource.Id.img_step_1);
            if (imageView1 != null)
            {
                _imageViews.Add(imageView1);
            }

            var imageView2 = FindViewById<AppCompatImageView>(Resource.Id.img_step_2);
            if (imageView2 != null)
            {
                _imageViews.Add(imageView2);
            }

            var imageView3 = FindViewById<AppCompatImageView>(Resource.Id.img_step_3);
            if (imageView3 != null)
            {
                _imageViews.Add(imageView3);
            }

            var imageView4 = FindViewById<AppCompatImageView>(Resource.Id.img_step_4);
            if (imageView4 != null)
            {
                _imageViews.Add(imageView4);
            }
        }

        /// <summary>
        /// Besides finding the labels, this creates the lists used by the other two Find methods.
        /// It numbers steps one to four and gives the fifth step a text label instead of a number.
        /// </summary>
        private void FindTextViews()
        {
            _textViews = new List<TextView>();
            _imageViews = new List<AppCompatImageView>();
            _linearLayouts = new List<LinearLayout>();

            var textView1 = FindViewById<TextView>(Resource.Id.tv_step_1_text);
            if (textView1 != null)
            {
                textView1.SetText("1");
                _textViews.Add(textView1);
            }

            var textView2 = FindViewById<TextView>(Resource.Id.tv_step_2_text);
            if (textView2 != null)
            {
                textView2.SetText("2");
                _textViews.Add(textView2);
            }

            var textView3 = FindViewById<TextView>(Resource.Id.tv_step_3_text);
            if (textView3 != null)
            {
                textView3.SetText("3");
                _textViews.Add(textView3);
            }

            var textView4 = FindViewById<TextView>(Resource.Id.tv_step_4_text);
            if (textView4 != null)
            {
                textView4.SetText("4");
                _textViews.Add(textView4);
            }

            var textView5 = FindViewById<TextView>(Resource.Id.tv_step_5_text);
            if (textView5 != null)
            {
                // The fifth label is two lines: the localized no-fee text, a line break, then the
                // localized transfer word with any trailing colons removed by TrimEnd(':').
                textView5.SetText(LocalizationHelpers.GetString(nameof(Strings.ServiceFees_No_Fee)) + $" {System.Environment.NewLine}" +
                                  LocalizationHelpers.GetString(nameof(Strings.Transfer)).TrimEnd(':'));
                _textViews.Add(textView5);
            }
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only a LoyaltyDetails change redraws the progress, and it redraws it fully each
            // time.
            if (propertyName == nameof(MoneyTransferLoyaltyStatusViewModel.LoyaltyDetails))
            {
                SetProgress();
            }
        }

        public void SetProgress()
        {
            _loyaltyProgressTitleTextView?.SetFactory(this);

            _doTextView?.SetText(LocalizationHelpers.GetString(nameof(Strings.MT_ReferralProgram_DoText)));
            // SetCurrentText shows the placeholder without running the in and out animations,
            // which are only assigned below. The count set later through SetText therefore slides
            // in from the left.
            _loyaltyProgressTitleTextView?.SetCurrentText("1");
            _moreTransferTextview?.SetText(LocalizationHelpers.GetString(nameof(Strings.MT_ReferralProgram_MoreTransfers)));

            Android.Views.Animations.Animation slideInLeft = Android.Views.Animations.AnimationUtils.LoadAnimation(this, Resource.Animation.slide_in_left);
            Android.Views.Animations.Animation slideOutLeft = Android.Views.Animations.AnimationUtils.LoadAnimation(this, Resource.Animation.slide_out_left);

            _loyaltyProgressTitleTextView.InAnimation = slideInLeft;
            _loyaltyProgressTitleTextView.OutAnimation = slideOutLeft;

            var loyaltyDetails = ViewModel?.LoyaltyDetails;

            // Both sections start hidden, so null details leave neither one on screen.
            _loyaltyProgressLayout?.SetVisible(isVisible: false);
            _loyaltyFreeTransferLayout?.SetVisible(isVisible: false);

            if (loyaltyDetails == null)
            {
                return;
            }

            _loyaltyProgressLayout?.SetVisible(isVisible: true);
            _loyaltyFreeTransferLayout?.SetVisible(isVisible: true);

            // Every step is reset before highlighting. Because this method runs on every
            // LoyaltyDetails change, a lower count than before would otherwise leave old
            // highlights in place.
            RefreshHightlightedViews();
            _loyaltyProgressLayout?.SetVisible(isVisible: true);
            // The congratulations text is the default message, and it is replaced further down
            // while transfers remain.
            SetProgressFreeTransferText();

            _loyaltyFreeTransferImage?.SetImageResourceEx(this, Resource.Drawable.icon_check);

            // Worked example: LoyaltyCount 1 gives 3, so the title shows "3", step one is
            // highlighted and the first-free-transfer text replaces the congratulations.
            // LoyaltyCount 4 gives 0, so four steps are highlighted and the congratulations stay.
            // Counts above 4 give a negative number, which is shown as it is, and the
            // congratulations stay as well.
            var transfersLeft = 4 - loyaltyDetails.LoyaltyCount;

            // Replaces the localized text set at the top of this method with a fixed string once
            // details exist.
            _doTextView.SetText("Do");
            _loyaltyProgressTitleTextView?.SetText(transfersLeft.ToString());
            _moreTransferTextview?.SetText(LocalizationHelpers.GetString(nameof(Strings.MT_ReferralProgram_MoreTransfers)));

            // The loop runs LoyaltyCount times, so a count of zero or less highlights nothing.
            HightlightViews(loyaltyDetails.LoyaltyCount);
            // This writes the same two text views as SetProgressFreeTransferText above, so its
            // text replaces the congratulations text until the free transfer is earned.
            if (transfersLeft > 0)
            {
                SetFirstFreeTransferText();
            }
        }

        /// <summary>
        /// TextSwitcher calls this through SetFactory to build its child views. Each child is a
        /// bold 28-size label, centered horizontally and aligned to the top. Its blue color is
        /// wrapped in a ColorStateList so it stays the same in every view state.
        /// </summary>
        public View MakeView()
        {
            TextView t = new TextView(this)
            {
                Gravity = GravityFlags.Top | GravityFlags.CenterHorizontal,
                Typeface = FontHelpers.GetFont(this, FontTypes.Bold),
                TextSize = 28
            };

            var color = ResourceHelpers.GetColor(this, Resource.Color.blueTxt);
            ColorStateList colorState = ColorStateList.ValueOf(color);

            t.SetTextColor(colorState);
            t.SetTypeface(null, TypefaceStyle.Bold);
            return t;
        }

        /// <summary>
        /// Highlights steps 0 to maxIndex-1. An index is skipped unless IsIndexInRange accepts it
        /// for all three lists, so the shortest list caps the result. With four icons, maxIndex 5
        /// still highlights only four steps.
        /// </summary>
        private void HightlightViews(int maxIndex)
        {
            for (int i = 0; i < maxIndex; i++)
            {
                var linearLayoutIndexExists = EnumerableHelpers.IsIndexInRange(i, _linearLayouts?.Count);
                var textViewIndexExists = EnumerableHelpers.IsIndexInRange(i, _textViews?.Count);
                var imageViewIndexExists = EnumerableHelpers.IsIndexInRange(i, _imageViews?.Count);

                if (linearLayoutIndexExists
                    && textViewIndexExists
                    && imageViewIndexExists)
                {
                    HighlightStep(_linearLayouts[i], _textViews[i], _imageViews[i]);
                }
            }
        }

        /// <summary>
        /// Switches one step to its active background, label color and highlight icon, then plays a
        /// spring bounce on the icon.
        /// </summary>
        private void HighlightStep(LinearLayout stepLayout, TextView stepText, AppCompatImageView stepImage)
        {
            stepLayout?.SetBackgroundResource(Resource.Drawable.active_ingredient);
            stepText?.SetTextColor(_loyaltyCountActiveTextColor);
            stepImage.SetImageResourceEx(this, Resource.Drawable.highlight_step, 0, 0);

            // The spring's final position is TranslationY 0, so the icon is pushed upward by the
            // negative start velocity and springs back to its resting place. A damping ratio of
            // 0.2 is well below 1, so it overshoots and oscillates before settling. A stiffness of
            // 200 sets how quickly it does so.
            SpringAnimation animation = new SpringAnimation(stepImage, DynamicAnimation.TranslationY, 0);
            animation.Spring.SetStiffness(200f);
            animation.Spring.SetDampingRatio(0.2f);
            // The velocity is given in dp so the bounce looks alike across screen densities. For
            // example, -2000 dp/s on a density-3 screen becomes -6000 px/s.
            animation.SetStartVelocity(DpToPx(-2000));
            animation.Start();
        }

        /// <summary>
        /// Returns every collected step to its inactive background, inactive label color and
        /// outline icon. Null lists or entries are passed over.
        /// </summary>
        private void RefreshHightlightedViews()
        {
            if (_linearLayouts != null)
            {
                foreach (var linearLayout in _linearLayouts)
                {
                    linearLayout?.SetBackgroundResource(Resource.Drawable.inactive_ingredient);
                }
            }

            if (_textViews != null)
            {
                foreach (var textView in _textViews)
                {
                    textView?.SetTextColor(_loyaltyCountInactiveTextColor);
                }
            }

            if (_imageViews != null)
            {
                foreach (var imageView in _imageViews)
                {
                    imageView?.SetImageResourceEx(this, Resource.Drawable.ic_check_outline, 0, 0);
                }
            }
        }

        /// <summary>
        /// ApplyDimension with Dip multiplies by the display density and keeps the sign. For
        /// example, 10 dp at density 2.0 gives 20 px.
        /// </summary>
        private float DpToPx(float dp)
        {
            return Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, dp, this.Resources.DisplayMetrics);
        }

        /// <summary>
        /// Builds the message shown while transfers remain. The first line is bold: a number, a
        /// small "st" suffix, and the transfer word in blue, followed by the free word in a second
        /// color. The second line is regular 12-size text in that second color, with an 8-size "th"
        /// suffix between its two phrases.
        /// </summary>
        private void SetFirstFreeTransferText()
        {
            if (_loyaltyFreeTransferFirstLineTextView != null)
            {
                // The suffix is drawn at size 10 against the number's 16 so it reads as a smaller
                // raised ordinal once it is superscripted.
                var numberText = SpannableHelpers.GetFormattedText(this, FontTypes.Bold, "1", Resource.Color.blueTxt, 16, false);
                var suffixText = SpannableHelpers.GetFormattedText(this, FontTypes.Bold, "st", Resource.Color.blueTxt, 10, false);
                var transferText = SpannableHelpers.GetFormattedText(this, FontTypes.Bold, " " + Strings.Loyalty_Transfer, Resource.Color.blueTxt, 16, false);
                var freeText = SpannableHelpers.GetFormattedText(this, FontTypes.Bold, " " + Strings.Loyalty_Free, Resource.Color.color18, 16, false);

                var joinFirstWord = SpannableHelpers.Concat(numberText, suffixText, transferText, freeText);
                // SuperScriptText finds the "st" span within the joined text, so the suffix string
                // has to match the text of suffixText above.
                var firstLineSpan = SpannableHelpers.SuperScriptText(joinFirstWord, "st");
                _loyaltyFreeTransferFirstLineTextView.SetTextFormatted(firstLineSpan);
            }

            if (_loyaltyFreeTransferSecondLineTextView != null)
            {
                var firstText = SpannableHelpers.GetFormattedText(this, FontTypes.Regular, Strings.Loyalty_Plus, Resource.Color.color18, 12, false);
                var secondText = SpannableHelpers.GetFormattedText(this, FontTypes.Regular, "th", Resource.Color.color18, 8, false);
                var thirdText = SpannableHelpers.GetFormattedText(this, FontTypes.Regular, " " + Strings.Loyalty_MoneyTransferFree, Resource.Color.color18, 12, false);

                var joinSecondWord = SpannableHelpers.Concat(firstText, secondText, thirdText);
                // The "th" passed here has to match the suffix span in secondText for the
                // superscript to apply.
                var secondLineSpan = SpannableHelpers.SuperScriptText(joinSecondWord, "th");
                _loyaltyFreeTransferSecondLineTextView.SetTextFormatted(secondLineSpan);
            }
        }

        /// <summary>
        /// The message for a free transfer already earned: a blue congratulations line, then a
        /// second line in which the free-transfer phrase gets its own color apart from the blue
        /// lead-in.
        /// </summary>
        private void SetProgressFreeTransferText()
        {
            if (_loyaltyFreeTransferFirstLineTextView != null)
            {
                var congratulationsText = SpannableHelpers.GetFormattedText(this, FontTypes.Bold, Strings.CreateAccount_Congratulations, Resource.Color.blueTxt, 16, false);
                _loyaltyFreeTransferFirstLineTextView.SetTextFormatted(congratulationsText);
            }
            if (_loyaltyFreeTransferSecondLineTextView != null)
            {
                var text = SpannableHelpers.GetFormattedText(this, FontTypes.Bold, Strings.Loyalty_YouGot, Resource.Color.blueTxt, 16, false);
                var freeTransferText = SpannableHelpers.GetFormattedText(this, FontTypes.Bold, " " + Strings.Loyalty_1FreeTransfer, Resource.Color.transferFreeProgressColor, 16, false);

                _loyaltyFreeTransferSecondLineTextView.SetTextFormatted(SpannableHelpers.Concat(text, freeTransferText));
            }
        }
    }
}
