/*
 * Builds an onboarding screen with a header and logo, localized titles, lucky-draw and
 * life-insurance cards hosted as fragments, a list of other benefits, and a terms line whose
 * linked phrase opens a bottom sheet. Static setup runs in SetupControls, which also creates the
 * bottom sheet that SubscribeToViewEvents later binds. The data-driven parts wait for the view
 * model's ValuePropsQuavoZo change, which loads the cards and fills the benefits list. Tapping the
 * sheet's button hides it and starts the view model's continue command. The benefits list gets its
 * height from a fixed row height times its item count.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.QuavoZo;
using System;
using View = Android.Views.View;

namespace BelteZo.Droid.Core.QuavoZo.Onboarding
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class OnboardingQuavoZoActivity : ActivityBase<OnBoardingQuavoZoViewModel>
    {
        /// <summary>
        /// Grey at alpha 128 of 255, about half opaque, passed to the bottom sheet as its backdrop
        /// color.
        /// </summary>
        Color _blurBackgroundColor = Color.Argb(128, 50, 50, 50);
        AppCompatImageView _onboardingQuavoZoImageView;
        AppCompatImageView _onboardingQuavoZoLogoImageView;
        Android.Widget.TextView _onboardingWelcomeTitleTextView;
        Android.Widget.TextView _onboardingWelcomeDescriptionTextView;
        Android.Widget.TextView _luckyDrawTitleTextView;
        Android.Widget.TextView _lifeInsuranceTitleTextView;
        Android.Widget.TextView _otherBenefitsTitleTextView;
        Android.Widget.TextView _termsAndConditionsTitleTextView;
        Android.Widget.TextView _luckyDrawTimeTextView;
        RecyclerView _otherBenefitsRecyclerView;
        ConstraintLayout _headerLayout;
        MainMenu _bottomNavBar;
        /// <summary>
        /// Created once in UpdateUpdateBottomSheet and reused for every tap on the terms link.
        /// </summary>
        TermsAndConditionsQuavoZo _bottomSheet;
        ConstraintLayout _bannerLayout;

        protected override int LayoutId => Resource.Layout.activity_onboarding_quavozo;

        protected override string MainMenuItem => "/QuavoZo/Onboarding";

        protected override void FindControls()
        {
            base.FindControls();

            _onboardingQuavoZoImageView = FindViewById<AppCompatImageView>(Resource.Id.onboardingQuavoZoImageView);
            _onboardingQuavoZoLogoImageView = FindViewById<AppCompatImageView>(Resource.Id.onboardingQuavoZoLogoImageView);
            _onboardingWelcomeTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.onboardingWelcomeTitleTextView);
            _onboardingWelcomeDescriptionTextView = FindViewById<Android.Widget.TextView>(Resource.Id.onboardingWelcomeDescriptionTextView);
            _luckyDrawTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.luckyDrawTitle);
            _lifeInsuranceTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.lifeInsuranceTitle);
            _otherBenefitsTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.otherBenefitsTitle);
            _termsAndConditionsTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.termsAndConditionsTitle);
            _otherBenefitsRecyclerView = FindViewById<RecyclerView>(Resource.Id.otherBenefitsRecyclerView);
            _headerLayout = FindViewById<ConstraintLayout>(Resource.Id.headerLayout);
            _luckyDrawTimeTextView = FindViewById<Android.Widget.TextView>(Resource.Id.luckyDrawTime);
            _bottomNavBar = FindViewById<MainMenu>(Resource.Id.bottomNavigationBar);
            _bannerLayout = FindViewById<ConstraintLayout>(Resource.Id.bannerLayout);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _onboardingQuavoZoImageView?.SetImageResourceEx(this, Resource.Drawable.drararix_plus_background_layer_1, w: 0, h: 0);
            _onboardingQuavoZoLogoImageView?.SetImageResourceEx(this, Resource.Drawable.c3_iav_logo, w: 0, h: 0);
            _onboardingWelcomeTitleTextView?.SetText(LocalizationHelpers.GetString("QuavoZo_Ob_Welcome_OnboardTitle"));
            _onboardingWelcomeDescriptionTextView?.SetText(LocalizationHelpers.GetString("QuavoZo_Ob_Welcome_OnboardDescription"));
            _lifeInsuranceTitleTextView?.SetText(LocalizationHelpers.GetString("QuavoZo_Life_Insurance_Title"));
            _otherBenefitsTitleTextView?.SetText(LocalizationHelpers.GetString("QuavoZo_Other_Benefits_Title"));

            // The padding and three gradient calls share one try, so an exception in any skips the
            // rest of this block but not the sheet, list and terms setup that follow.
            try
            {
                _bottomNavBar.SetPadding(0, 0, 0, Helpers.ThemeHelpers.GetNavigationBarHeight(this));
                this.SetQuavoZoMainGradient(Resource.Color.quavozo_gradient_end_color, Resource.Color.quavozo_gradient_start_color);
                _headerLayout.SetQuavoZoOnboardingHeaderGradient(Resource.Color.quavozo_gradient_end_color, Resource.Color.quavozo_gradient_start_color, 0f);
                _bannerLayout.SetQuavoZoOnboardingHeaderGradient(Resource.Color.quavozo_gradient_end_color, Resource.Color.quavozo_gradient_start_color, 0f);
            }
            catch
            {
               
            }

            // Creates the bottom sheet; SubscribeToViewEvents binds its continue button only if
            // the sheet exists by then.
            UpdateUpdateBottomSheet();
            SetupOtherBenefitsRecyclerView();
            SetTermsAndConditionTitle();
        }

        void SetTermsAndConditionTitle()
        {
            var fullText = LocalizationHelpers.GetString("QuavoZo_Ob_Terms_And_Conditions");
            // Both this text and the link phrase have the "&amp;" entity turned into "&" the same
            // way, so IndexOf can find one inside the other.
            fullText = fullText.Replace("&amp;", "&");
            var spannableString = new SpannableString(fullText);

            var clickableSpan = new TermsAndConditionExecute(view =>
            {
                TermAndConditionTouchUpInside();
            });

            try
            {
                var termsAndConditionText = LocalizationHelpers.GetString("QuavoZo_Terms_And_Conditions");
                termsAndConditionText = termsAndConditionText.Replace("&amp;", "&");
                // Ordinal search; if the phrase is absent, IndexOf gives -1 and SetSpan throws, so
                // the catch logs it and the text shows without a link. Example: a phrase of length
                // 18 found at index 9 gets both spans over characters 9 to 27, end exclusive.
                var executableTextStartIndex = fullText.IndexOf(termsAndConditionText, StringComparison.Ordinal);
                var executableTextEndIndex = executableTextStartIndex + termsAndConditionText.Length;

                // ExclusiveExclusive keeps the span from growing when text is inserted at either
                // boundary.
                spannableString.SetSpan(
                                       what: clickableSpan,
                                       start: executableTextStartIndex,
                                       end: executableTextEndIndex,
                                       flags: SpanTypes.ExclusiveExclusive
                                       );
                spannableString.SetSpan(
                                       what: new ForegroundColorSpan(Color.White),
                                       start: executableTextStartIndex,
                                       end: executableTextEndIndex,
                                       flags: SpanTypes.ExclusiveExclusive
                                       );
            }
            catch (Exception e)
            {
                MonitoringHelpers.LogError(e);
            }
            // Assigned outside the try, so the full text appears even when span setup failed.
            _termsAndConditionsTitleTextView.TextFormatted = spannableString;
            // LinkMovementMethod routes touches on the text to the ClickableSpan; without it the
            // phrase would not react.
            _termsAndConditionsTitleTextView.MovementMethod = LinkMovementMethod.Instance;
            // A transparent highlight stops a colored box from flashing behind the phrase when it
            // is tapped.
            _termsAndConditionsTitleTextView.SetHighlightColor(Color.Transparent);
        }

        /// <summary>
        /// Wraps a delegate as an Android ClickableSpan so a tap on the phrase calls back into the
        /// activity.
        /// </summary>
        class TermsAndConditionExecute : ClickableSpan
        {
            private readonly System.Action<View> _onClick;

            public TermsAndConditionExecute(System.Action<View> onClick)
            {
                _onClick = onClick;
            }

            public override void OnClick(View widget)
            {
                _onClick(widget);
            }
        }

        protected override int GetToolbarLayoutId()
        {
            return Resource.Layout.toolbar_layout_quavozo;
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Cards and benefits both read ValuePropsQuavoZo, so both refresh on each change of
            // that property.
            if (propertyName == nameof(OnBoardingQuavoZoViewModel.ValuePropsQuavoZo))
            {
                UpdateOnboardingCards();
                UpdateOtherBenefits();
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Null-conditional on both the sheet and its button, so a missing sheet or button
            // leaves the click unbound.
            _bottomSheet?.GetContinueButton()?.BindClick(OnBottomSheetContinueButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _bottomSheet?.GetContinueButton()?.UnbindClick(OnBottomSheetContinueButtonClick);
            base.UnsubscribeFromViewEvents();
        }

        private void UpdateUpdateBottomSheet()
        {
            if (_bottomSheet == null)
            {
                // Created and wired to its views only once; later calls reuse the same sheet.
                _bottomSheet = new TermsAndConditionsQuavoZo(this, _blurBackgroundColor);
                _bottomSheet.FindControls();
            }

            // Re-applied on each call with isShown false, so the sheet starts hidden.
            _bottomSheet?.SetupControls(buttonText: LocalizationHelpers.GetString("Done"), blurRadius: 2, isShown: false);
        }

        private void TermAndConditionTouchUpInside()
        {
            // The same setup is re-applied before every Show, so the sheet opens in its configured
            // state each time.
            _bottomSheet?.SetupControls(buttonText: LocalizationHelpers.GetString("Done"), blurRadius: 2, isShown: false);
            _bottomSheet?.Show();
        }

        private void OnBottomSheetContinueButtonClick(object sender, EventArgs e)
        {
            _bottomSheet?.HideAndResetStatusBarColor();
            // The sheet is hidden first, then the continue command starts without being awaited.
            ViewModel?.ContinueAsyncCommand?.ExecuteAsync();
        }

        private void UpdateOnboardingCards()
        {
            _luckyDrawTitleTextView?.SetText(LocalizationHelpers.GetString("QuavoZo_LuckyDraw_Time_Title"));
            _luckyDrawTimeTextView?.SetText(ViewModel?.ValuePropsQuavoZo?.Data?.LuckyDrawDetails?.NextDrawAt);

            // Both cards load only when lucky-draw details are present in the response.
            if (ViewModel?.ValuePropsQuavoZo?.Data?.LuckyDrawDetails != null)
            {
                LoadOnboardingCards(cardContainerId: Resource.Id.luckyDrawCardContainer);
            }

            if (ViewModel?.ValuePropsQuavoZo?.Data?.LuckyDrawDetails != null)
            {
                LoadOnboardingCards(cardContainerId: Resource.Id.lifeInsuranceCardContainer);
            }
        }

        private void LoadOnboardingCards(int cardContainerId)
        {
            var existingFragment = SupportFragmentManager.FindFragmentById(cardContainerId);
            // A card already in the container is kept, so repeated property changes neither
            // replace nor duplicate fragments.
            if (existingFragment != null)
            {
                return;
            }

            var cardFragmentType = GetDashboardCardTypeFromContainerId(cardContainerId);

            // Container ids with no mapped fragment are ignored.
            if (cardFragmentType == null)
            {
                return;
            }

            using (var transaction = SupportFragmentManager.BeginTransaction())
            {
                transaction.Replace(cardContainerId, cardFragmentType);
                // CommitAllowingStateLoss lets the commit go through even after the activity has
                // saved its state, though the change may then be lost on restore; the using block
                // disposes the transaction wrapper afterward.
                transaction.CommitAllowingStateLoss();
            }
        }

        /// <summary>
        /// Maps a container id to a new fragment instance; unknown ids give null.
        /// </summary>
        private FragmentBase GetDashboardCardTypeFromContainerId(int cardContainerId)
        {
            if (cardContainerId == Resource.Id.lifeInsuranceCardContainer)
            {
                return new LifeInsuranceQuavoZoFragment();
            }
            else if(cardContainerId == Resource.Id.luckyDrawCardContainer)
            {
                return new LuckyDrawQuavoZoFragment();
            }

            return null;
        }

        private void SetupOtherBenefitsRecyclerView()
        {
            if (_otherBenefitsRecyclerView == null)
            {
                return;
            }

            // Set manager
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(this);
            // LinearLayoutManager defaults to a vertical list; the adapter is attached later in
            // UpdateOtherBenefits.
            _otherBenefitsRecyclerView.SetLayoutManager(linearLayoutManager);
        }

        private void UpdateOtherBenefits()
        {
            var otherBenefits = QuavoZoHelper.GetValuePropsWithoutLuckyDrawItem(ViewModel?.ValuePropsQuavoZo?.Data?.Benefits);

            // No list view or no benefits leaves the RecyclerView without an adapter.
            if (_otherBenefitsRecyclerView == null || otherBenefits == null)
            {
                return;
            }

            if (otherBenefits != null)
            {
                // A new adapter is built on every data change rather than updating the existing
                // one.
                var otherBenefitsAdapter = new ValuePropsQuavoZoAdapter(this);
                otherBenefitsAdapter.SetData(otherBenefits);

                _otherBenefitsRecyclerView.SetAdapter(otherBenefitsAdapter);

                // Adjust recycler view height based on its item count
                SetRecyclerViewHeightBasedOnItemCount(_otherBenefitsRecyclerView, 88, otherBenefitsAdapter.ItemCount);
            }
        }

        /// <summary>
        /// Fixes the list's height to itemCount rows of itemHeightDp each, plus vertical padding,
        /// instead of letting the list measure itself. Example: 88 dp at density 2.625 gives 231 px
        /// per row; 4 rows give 924 px, and 16 px top and bottom padding make 956 px.
        /// </summary>
        public static void SetRecyclerViewHeightBasedOnItemCount(RecyclerView recyclerView, int itemHeightDp, int itemCount)
        {
            try
            {
                // Convert DP to Pixels
                float scale = recyclerView.Context.Resources.DisplayMetrics.Density;
                // The cast truncates, so a fractional pixel per row is dropped before multiplying
                // by the count.
                int itemHeightPx = (int)(itemHeightDp * scale);
                int totalItemHeight = itemHeightPx * itemCount;

                // Add padding
                totalItemHeight += recyclerView.PaddingTop + recyclerView.PaddingBottom;

                // Get the existing LayoutParams and update height
                var layoutParams = recyclerView.LayoutParameters;
                // If LayoutParameters is null this assignment throws, and the catch leaves the
                // height as it was.
                layoutParams.Height = totalItemHeight;
                // Reassigning the params object tells the view they changed; RequestLayout then
                // schedules a new layout pass.
                recyclerView.LayoutParameters = layoutParams;
                
                recyclerView.RequestLayout();
            }
            catch
            {
              
            }

       
        }
        protected override void Cleanup()
        {
            // References found in FindControls are dropped before the base cleanup runs.
            _onboardingQuavoZoImageView = null;
            _onboardingWelcomeTitleTextView = null;
            _onboardingWelcomeDescriptionTextView = null;
            _luckyDrawTitleTextView = null;
            _lifeInsuranceTitleTextView = null;
            _otherBenefitsTitleTextView = null;
            _otherBenefitsRecyclerView = null;
            
            base.Cleanup();
        }
    }
}
