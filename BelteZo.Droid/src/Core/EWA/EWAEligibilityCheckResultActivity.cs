/*
 * Shows the outcome of an eligibility check, choosing the title, whether the instructions are
 * visible, and the continue-button text from the view model's Eligibility. UpdateEligibility runs
 * when bindings are updated and again whenever Eligibility changes, so a result that arrives later
 * still updates the screen. Every outcome uses the negative illustration. Only the limit-reached
 * response code gets its own title containing the limit amount.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.EWA;
using BelteZo.Droid.Base;
using BelteZo.Localization;
using static BelteZo.Droid.Helpers.UIHelpers;
using static BelteZo.Droid.Helpers.ImageHelpers;
using BelteZo.Core;

namespace BelteZo.Droid.Core.EWA
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EWAEligibilityCheckResultActivity : ActivityBase<EWAEligibilityCheckResultViewModel>
    {
        #region Data Members

        TextView _stepTitleTextView;
        TextView _instructionsTextView;
        AppCompatImageView _imageView;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.ewa_eligibility_check_result_activity;

        protected override int NavigationColorResourceId => Resource.Color.onboarding_step3_background;
        protected override int StatusBarColorResourceId => Resource.Color.onboarding_step3_background;
        protected override string MainMenuItem => "/ewa";

        #endregion

        #region ActivityBase Members

        protected override void FindControls()
        {
            base.FindControls();

            _stepTitleTextView = FindViewById<TextView>(Resource.Id.step_title_text_view);
            _instructionsTextView = FindViewById<TextView>(Resource.Id.instructions_text_view);
            _imageView = FindViewById<AppCompatImageView>(Resource.Id.image_view);
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            UpdateEligibility();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch(propertyName)
            {
                case nameof(EWAEligibilityCheckResultViewModel.Eligibility):
                    UpdateEligibility();
                    break;
            }
        }

        void UpdateEligibility()
        {
            var eligibility = ViewModel?.Eligibility;
            // The negative image is set before branching, so both outcomes show it.
            _imageView.SetImageResourceEx(this, Resource.Drawable.ewa_eligibility_check_negative);

            // Case-insensitive match on a single response code. A null Eligibility or any other
            // code falls through to the not-allowed text.
            if (eligibility != null && eligibility.ResponseCode.EqualsCI("EREWAMSA20"))
            {
                var limitAmount = eligibility.LimitReachedAmount;
                // The localized title is a format string whose first placeholder receives
                // LimitReachedAmount.
                _stepTitleTextView.SetText(string.Format(LocalizationHelpers.GetString("EWA_Limit_Reached_Title"), limitAmount));
                ContinueButton.SetText(LocalizationHelpers.GetString("GoBack"));
            }
            else
            {
                // Instructions are hidden only in this branch and never shown again by this
                // method. A later change to the limit-reached code therefore leaves them hidden.
                _instructionsTextView.SetVisible(false);
                _stepTitleTextView.SetText(LocalizationHelpers.GetString("EWA_Not_Allowed_Title"));
                ContinueButton.SetText(LocalizationHelpers.GetString("EWA_CheckResult_Denied_CTA"));
            }
        }

        #endregion
    }
}
