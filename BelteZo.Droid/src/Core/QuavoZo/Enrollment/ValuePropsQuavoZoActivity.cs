/*
 * Presents the QuavoZo offer over a lava gradient: a title and logo, a list of benefits, a
 * separate lucky-draw card, a terms-and-conditions line and a subscribe button. SetupControls
 * fills the static texts, hides the lucky-draw card and the plus sign, sets the list's layout
 * manager and creates the terms bottom sheet. Everything that depends on data waits for a change
 * of ValuePropsQuavoZo. That change repaints the background, builds the tappable terms link and
 * the button title, loads the filtered benefits into the list, and shows and fills the lucky-draw
 * card. Subscribe and Remind me later start view-model commands without waiting for them. Tapping
 * the terms phrase opens the bottom sheet, and its continue button hides the sheet and runs
 * ContinueAsyncCommand.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.QuavoZo.Enrollment
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ValuePropsQuavoZoActivity : ActivityBase<ValuePropsQuavoZoViewModel>
    {
        #region Local Fields

        private ConstraintLayout _mainBackground;
        private TextView _quavoZoValuePropsTitleTextView;
        private TextView _remindMeLaterTextView;
        private TextView _luckyDrawTitleTextView;
        private TextView _luckyDrawSubTitleTextView;
        private TextView _termAndConditionTextView;
        private TextView _plusTextView;
        private AppCompatImageView _quavoZoLogoImageView;
        private AppCompatImageView _luckyDrawIconImageView;
        private RecyclerView _quavoZoValuePropsRecyclerView;
        private ButtonWithSpinner _quavoZoSubscribeCTAButton;
        /// <summary>
        /// Terms-and-conditions sheet. It is created once in UpdateUpdateBottomSheet and then
        /// reused, so the view-event methods can bind and unbind its continue button.
        /// </summary>
        private TermsAndConditionsQuavoZo _bottomSheet;
        private LinearLayout _luckyDrawLinearLayout;

        /// <summary>
        /// Dark gray at alpha 128 of 255, which is half transparent. It is passed to the bottom
        /// sheet's constructor.
        /// </summary>
        private Color _blurBackgroundColor = Color.Argb(128, 50, 50, 50);

        #endregion

        #region Constructors

        public ValuePropsQuavoZoActivity() { }
        /// <summary>
        /// Constructor the runtime uses to wrap an existing Java object. It only forwards to the
        /// base.
        /// </summary>
        public ValuePropsQuavoZoActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        #endregion

        #region Override methods and properties

        protected override int LayoutId => Resource.Layout.ValuePropsQuavoZoActivity;

        protected override void FindControls()
        {
            base.FindControls();

            _mainBackground = FindViewById<ConstraintLayout>(Resource.Id.CongratulationQuavoZo_MainBackground);

            _quavoZoValuePropsTitleTextView = FindViewById<TextView>(Resource.Id.ValuePropsQuavoZo_TitleTextView);

            _remindMeLaterTextView = FindViewById<TextView>(Resource.Id.ValuePropsQuavoZo_RemindMeLaterTextView);
            _luckyDrawTitleTextView = FindViewById<TextView>(Resource.Id.ValuePropsQuavoZo_LuckyDrawTitleTextView);
            _luckyDrawSubTitleTextView = FindViewById<TextView>(Resource.Id.ValuePropsQuavoZo_LuckyDrawSubTitleTextView);
            _termAndConditionTextView = FindViewById<TextView>(Resource.Id.ValuePropsQuavoZo_TermAndConditionTextView);

            _quavoZoLogoImageView = FindViewById<AppCompatImageView>(Resource.Id.ValuePropsQuavoZo_LogoImageView);
            _luckyDrawIconImageView = FindViewById<AppCompatImageView>(Resource.Id.ValuePropsQuavoZo_LuckyDrawIconImageView);
            _quavoZoValuePropsRecyclerView = FindViewById<RecyclerView>(Resource.Id.ValuePropsQuavoZo_ResyclerView);
            _quavoZoSubscribeCTAButton = FindViewById<ButtonWithSpinner>(Resource.Id.ValuePropsQuavoZo_CTAButton);

            _luckyDrawLinearLayout = FindViewById<LinearLayout>(Resource.Id.ValuePropsQuavoZo_LuckyDrawLinearLayout);
            _plusTextView = FindViewById<TextView>(Resource.Id.ValuePropsQuavoZo_PlusTextView);

        }

        protected override void SetupControls()
        {
            base.SetupControls();

            String luckyDrawTitle = LocalizationHelpers.GetString("QuavoZo_Save_And_WinMoney_Title");
            // The localized string can contain the entity &amp;, which is turned into a plain &
            // before display. The same replacement is applied to both terms strings below.
            luckyDrawTitle = luckyDrawTitle.Replace("&amp;", "&");
            if (_quavoZoValuePropsTitleTextView != null) UIHelpers.SetText(_quavoZoValuePropsTitleTextView, luckyDrawTitle);
            if (_quavoZoLogoImageView != null) ImageHelpers.SetImageResourceEx(_quavoZoLogoImageView, this, Resource.Drawable.quavozo_logo_light, 0, 0);

            _quavoZoSubscribeCTAButton?.SetButtonType(BelteZo.Models.Buttons.ButtonStyleType.LiftLight80Height48RadiusTwoLinesBlueColorTextSize14);
            _quavoZoSubscribeCTAButton.Enabled = true;

            // The lucky-draw card and the plus sign stay hidden until
            // UpdateLuckyDrawCardStyleAndDetails shows them after data arrives.
            UIHelpers.SetVisible(_luckyDrawLinearLayout, false, false);
            UIHelpers.SetVisible(_plusTextView, false, false);

            try
            {
                if (_remindMeLaterTextView != null)
                {
                    String remindMeLaterTitle = LocalizationHelpers.GetString("QuavoZo_Remind_Me_Later");
                    SpannableString underlinedText = new SpannableString(remindMeLaterTitle);
                    // The underline span runs from index 0 to the string length, so the whole text
                    // is underlined.
                    underlinedText.SetSpan(new UnderlineSpan(), 0, remindMeLaterTitle.Length, 0);
                    _remindMeLaterTextView?.SetText(underlinedText, TextView.BufferType.Spannable);
                    // Bottom padding equal to the navigation bar height keeps the link above the
                    // system bar. Any exception in this block is ignored.
                    int bottomNavHeight = ThemeHelpers.GetNavigationBarHeight(this);
                    _remindMeLaterTextView?.SetPadding(0, 0, 0, bottomNavHeight);
                }
            }
            catch { }

            // Only the layout manager is set here. The adapter is attached later, together with
            // the data.
            SetupValuePropsRecyclerView();

            // Builds the bottom sheet during setup. The view-event methods bind its continue
            // button only if the sheet exists at that point.
            UpdateUpdateBottomSheet();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            UIHelpers.BindClick(_quavoZoSubscribeCTAButton, OnSubscribeButtonClick);

            // The continue button is bound only when the sheet returns one, and unbinding below
            // applies the same check.
            var continueButton = _bottomSheet?.GetContinueButton();
            if (continueButton != null) UIHelpers.BindClick(continueButton, OnBottomSheetContinueButtonClick);

            UIHelpers.BindClick(_remindMeLaterTextView, OnRemindMeLaterTextViewClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_quavoZoSubscribeCTAButton, OnSubscribeButtonClick);

            var continueButton = _bottomSheet?.GetContinueButton();
            if (continueButton != null) UIHelpers.UnbindClick(continueButton, OnBottomSheetContinueButtonClick);

            UIHelpers.UnbindClick(_remindMeLaterTextView, OnRemindMeLaterTextViewClick);

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// The sheet is constructed and its views looked up only on the first call. Every call then
        /// runs SetupControls on it again with the Done label, 2.00f and false.
        /// </summary>
        private void UpdateUpdateBottomSheet()
                {
            if (_bottomSheet == null)
                    {
                _bottomSheet = new TermsAndConditionsQuavoZo(this, _blurBackgroundColor);

                _bottomSheet.FindControls();
                    }

            _bottomSheet?.SetupControls(LocalizationHelpers.GetString("Done"), 2.00f, false);
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            
            // Also applied on each ValuePropsQuavoZo change, so the background does not depend on
            // which of the two runs first.
            UpdateMainBackGround();
        }

        /// <summary>
        /// The whole localized sentence is displayed, and only the part equal to the
        /// QuavoZo_Terms_And_Conditions string turns white and clickable. For example, a phrase
        /// that starts at index 10 and is 20 characters long gets spans from 10 to 30.
        /// ExclusiveExclusive means text inserted at either edge does not join the span.
        /// </summary>
        private void UpdateValuePropsTitleAndAttributes()
        {
            String termsAndConditionsLinkString = LocalizationHelpers.GetString("QuavoZo_Terms_And_Conditions_Title");
            termsAndConditionsLinkString = termsAndConditionsLinkString.Replace("&amp;", "&");
            SpannableString termsAndConditionsLink = new SpannableString(termsAndConditionsLinkString);

            TermsAndConditionExecute termsAndConditionExecute = new TermsAndConditionExecute(onClick: view =>
            {
                TermAndConditionTouchUpInside();
            });

            try
            {
                var clickableText = LocalizationHelpers.GetString("QuavoZo_Terms_And_Conditions");
                clickableText = clickableText.Replace("&amp;", "&");
                // If the phrase is not in the sentence, IndexOf returns -1 and SetSpan throws. The
                // error is logged, and the line is shown without a link.
                var termsStart = termsAndConditionsLinkString.IndexOf(clickableText);
                var termsEnd = termsStart + clickableText.Length;
                termsAndConditionsLink.SetSpan(termsAndConditionExecute, termsStart, termsEnd, SpanTypes.ExclusiveExclusive);
                termsAndConditionsLink.SetSpan(new ForegroundColorSpan(Color.White), termsStart, termsEnd, SpanTypes.ExclusiveExclusive);
            }
            catch (Exception ex)
            {
                BelteZo.Base.Monitoring.MonitoringHelpers.LogError(ex);
            }

            _termAndConditionTextView.TextFormatted = termsAndConditionsLink;
            // LinkMovementMethod makes the clickable span respond to taps. The transparent
            // highlight color hides the default highlight on a pressed link.
            _termAndConditionTextView.MovementMethod = LinkMovementMethod.Instance;
            _termAndConditionTextView.SetHighlightColor(Color.Transparent);

            // The view model builds the button title from the type id and the price. Without data,
            // the button keeps its earlier text.
            if (ViewModel.ValuePropsQuavoZo?.Data != null)
            {
                var title = ViewModel.GetCtaButtonTitle(ViewModel.ValuePropsQuavoZo.Data.QuavoZoTypeId, ViewModel.ValuePropsQuavoZo.Data.Price);
                if (_quavoZoSubscribeCTAButton != null) UIHelpers.SetText(_quavoZoSubscribeCTAButton, title);
            }
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(ViewModel.ValuePropsQuavoZo))
            {
                // Order of updates: background, terms line and button title, benefit list, and
                // last the lucky-draw card.
                UpdateMainBackGround();

                UpdateValuePropsTitleAndAttributes();
                UpdateValuePropsDetails();
                UpdateLuckyDrawCardStyleAndDetails();
            }
        }

        private void UpdateLuckyDrawCardStyleAndDetails()
                {
            // The card and the plus sign become visible before the lookup, so they are shown even
            // when no benefit matches.
            UIHelpers.SetVisible(_luckyDrawLinearLayout, true, false);
            UIHelpers.SetVisible(_plusTextView, true, false);

            // The lucky-draw entry is the first benefit whose BenefitId is 5.
            var luckyDrawBenefit = ViewModel.ValuePropsQuavoZo?.Data?.Benefits?.Where(benefit => benefit.BenefitId == 5 /*Lucky DRAW*/)
                            .FirstOrDefault();

            if (_luckyDrawIconImageView != null) ImageHelpers.SetImageResourceEx(_luckyDrawIconImageView, this, Resource.Drawable.quavozo_lucky_draw_icon, 0, 0);
            // With no matching benefit the title and subtitle are left without text.
            if (_luckyDrawTitleTextView != null) UIHelpers.SetText(_luckyDrawTitleTextView, luckyDrawBenefit?.Title);
            if (_luckyDrawSubTitleTextView != null) UIHelpers.SetText(_luckyDrawSubTitleTextView, luckyDrawBenefit?.Subtitle);
        }

        private void SetupValuePropsRecyclerView()
                {
            if (_quavoZoValuePropsRecyclerView == null) return;

            // A vertical linear list. Its height is set explicitly in UpdateValuePropsDetails.
            var layoutManager = new LinearLayoutManager(this);
            _quavoZoValuePropsRecyclerView.SetLayoutManager(layoutManager);
        }

        private void UpdateValuePropsDetails()
        {
            // The benefits first pass through QuavoZoHelper.GetValuePropsWithoutLuckyDrawItem. A
            // null result leaves the list as it was.
            var benefits = QuavoZoHelper.GetValuePropsWithoutLuckyDrawItem(ViewModel?.ValuePropsQuavoZo?.Data?.Benefits);
            if (benefits != null)
            {
                // A new adapter is made on each data change and replaces the one before it.
                var valuePropsQuavoZoAdapter = new ValuePropsQuavoZoAdapter(this);

                valuePropsQuavoZoAdapter.SetData(benefits);
                _quavoZoValuePropsRecyclerView.SetAdapter(valuePropsQuavoZoAdapter);

                // The list is sized to hold every item at 88 dp each instead of wrapping its
                // content.
                SetRecyclerViewHeightBasedOnItemCount(_quavoZoValuePropsRecyclerView, itemHeightDp: 88, itemCount: valuePropsQuavoZoAdapter.ItemCount);
            }
        }

        private void UpdateMainBackGround()
        {
            GradientHelper.SetQuavoZoLayoutBackgroundGradient(_mainBackground, Resource.Color.quavoZoLavaGradientB, Resource.Color.quavoZoLavaGradientF);
            ThemeHelpers.SetQuavoZoMainGradient(this, Resource.Color.quavoZoLavaGradientB, Resource.Color.quavoZoLavaGradientF);
        }

        private void OnRemindMeLaterTextViewClick(object sender, EventArgs e)
        {
            // Runs RemindMeLaterCommand without waiting for it. Failures are handed to
            // ViewModel.ErrorHandler.
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.RemindMeLaterCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        private void OnSubscribeButtonClick(object sender, EventArgs e)
        {
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.SubscribeAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        private void TermAndConditionTouchUpInside()
        {
            // The sheet is set up again before each show, with the same arguments as at creation.
            _bottomSheet?.SetupControls(LocalizationHelpers.GetString("Done"), 2.00f, false);

            _bottomSheet.Show();
        }

        protected override void Cleanup()
        {
            // Releases the bottom sheet before the base cleanup runs.
            _bottomSheet.Cleanup();

            base.Cleanup();
        }

        private void OnBottomSheetContinueButtonClick(object sender, EventArgs e)
        {
            // Hides the sheet first, then starts ContinueAsyncCommand. The returned task is not
            // awaited.
            _bottomSheet?.HideAndResetStatusBarColor();

            ViewModel?.ContinueAsyncCommand?.ExecuteAsync();
        }

        /// <summary>
        /// Sets an exact height: the item height in dp times the density, truncated to whole
        /// pixels, times the item count, plus the top and bottom padding. For example, 88 dp at
        /// density 2.75 gives 242 px, and 4 items give 968 px plus padding. With zero items the
        /// height is just the padding.
        /// </summary>
        public static void SetRecyclerViewHeightBasedOnItemCount(RecyclerView recyclerView, int itemHeightDp, int itemCount)
        {
            float density = recyclerView.Context.Resources.DisplayMetrics.Density;

            int itemHeightInPixels = (int)(itemHeightDp * density);

            int totalHeight = itemHeightInPixels * itemCount;
            totalHeight += recyclerView.PaddingTop + recyclerView.PaddingBottom;

            var layoutParams = recyclerView.LayoutParameters;
            layoutParams.Height = totalHeight;
            recyclerView.LayoutParameters = layoutParams;

            // Asks for a new layout pass so the new height takes effect.
            recyclerView.RequestLayout();
        }

        #endregion
        /// <summary>
        /// Adapts ClickableSpan to a delegate, so the terms span can call back into the activity.
        /// OnClick passes the tapped view on unchanged.
        /// </summary>
        private class TermsAndConditionExecute : ClickableSpan
        {
            private readonly Action<View> _onClick;

            public TermsAndConditionExecute(Action<View> onClick)
            {
                _onClick = onClick;
            }

            public override void OnClick(View widget)
            {
                _onClick(widget);
            }
        }
    }
}
