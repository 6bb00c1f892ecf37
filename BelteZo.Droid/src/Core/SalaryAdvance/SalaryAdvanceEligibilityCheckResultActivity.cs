/*
 * Shows the result of a salary-advance eligibility check in one of three states, chosen from the
 * view model's Eligibility. The states are eligible, not allowed (response code ERSAMSA20) and
 * denied. UpdateEligibility sets the image, title, instructions and continue-button text for the
 * chosen state. It runs from UpdateBindings and again whenever Eligibility changes, so the screen
 * follows later updates. An underlined change-language link runs the view model's language
 * command; its click handler is bound and unbound together with the other view events.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SalaryAdvanceEligibilityCheckResultActivity : ActivityBase<SalaryAdvanceEligibilityCheckResultViewModel>
    {
        #region Controls

        private TextView _stepTitleTextView;
        private TextView _instructionsTextView;
        private AppCompatImageView _imageView;

        private TextView _changeLanguageTextView;

        #endregion

        #region Layout

        protected override int LayoutId => Resource.Layout.layout_salaryadvance_eligibilitycheckresult;

        protected override int NavigationColorResourceId => Resource.Color.primaryBackgroundColor;
        protected override int StatusBarColorResourceId => Resource.Color.primaryBackgroundColor;

        protected override string MainMenuItem => "/salaryadvance";

        #endregion

        #region Lifecycle Methods

        protected override void FindControls()
        {
            base.FindControls();

            _stepTitleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _instructionsTextView = FindViewById<TextView>(Resource.Id.instructionsTextView);
            _imageView = FindViewById<AppCompatImageView>(Resource.Id.imageView);

            _changeLanguageTextView = FindViewById<TextView>(Resource.Id.changeLanguageTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _changeLanguageTextView.SetText(LocalizationHelpers.GetString("ML_ChangeLanguage"));

            // The OR adds the underline flag and keeps any paint flags the view already has.
            if (_changeLanguageTextView != null)
                _changeLanguageTextView.PaintFlags |= PaintFlags.UnderlineText;
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The same method reference is used here and in UnsubscribeFromViewEvents, so
            // unbinding removes exactly this handler.
            _changeLanguageTextView.BindClick(ChangeLanguageClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // The link is unbound before the base unsubscribes, which mirrors the order used when
            // subscribing.
            _changeLanguageTextView.UnbindClick(ChangeLanguageClick);

            base.UnsubscribeFromViewEvents();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();   

            // Refreshing here covers an Eligibility value set before the property-changed handler
            // was listening, which that handler alone would miss.
            UpdateEligibility();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(ViewModel.Eligibility))
            {
                UpdateEligibility();
            }
        }

        #endregion

        #region Methods

        private void UpdateEligibility()
        {
            var eligibility = ViewModel?.Eligibility;
            // A null Eligibility or a null IsUserEligible counts as not eligible and falls through
            // to the else branch.
            var isEligible = eligibility?.IsUserEligible ?? false;

            if (isEligible)
            {
                _imageView.SetImageResourceEx(this, Resource.Drawable.salary_advance_approved, 0, 0);
                _stepTitleTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_CheckResult_Approved_Title"));
                _instructionsTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_CheckResult_Approved_Instructions"));

                ContinueButton.SetText(LocalizationHelpers.GetString("CTA_Next"));
            }
            else
            {
                // The response code is compared with EqualsCI; any other code, or a null
                // Eligibility, ends in the generic denied state.
                if (eligibility != null && eligibility.ResponseCode.EqualsCI("ERSAMSA20"))
                {
                    _imageView.SetImageResourceEx(this, Resource.Drawable.salaryadvanceloan_notallowed, 0, 0);
                    _stepTitleTextView.SetText(LocalizationHelpers.GetString("SA_Loan_NotAllowed"));
                    ContinueButton.SetText(LocalizationHelpers.GetString("CTA_OkGotIt"));

                    // The instructions text is replaced only when a month is given, for example
                    // the limit-reached text in medium weight followed by the month in bold, both
                    // at size 16 in settingsLabelColor.
                    if (!string.IsNullOrWhiteSpace(eligibility?.NextEligibleLoanMonth))
                    {
                        var instructions1 = SpannableHelpers.GetFormattedText(this, Resource.Font.montserrat_medium, LocalizationHelpers.GetString("SA_Loan_LimitReached"), Resource.Color.settingsLabelColor, 16, false);
                        var instructions2 = SpannableHelpers.GetFormattedText(this, Resource.Font.montserrat_bold, eligibility?.NextEligibleLoanMonth, Resource.Color.settingsLabelColor, 16, false);

                        // Concat joins the two styled spans into one text, so each part keeps its
                        // own font in a single TextView.
                        _instructionsTextView.SetTextFormatted(SpannableHelpers.Concat(instructions1, instructions2));
                    }
                }
                else
                {
                    // The denied state hides the instructions view and shows only the image, the
                    // title and the button.
                    _instructionsTextView.SetVisible(false);

                    _imageView.SetImageResourceEx(this, Resource.Drawable.salary_advance_denied, 0, 0);
                    _stepTitleTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_CheckResult_Denied_Title"));
                    ContinueButton.SetText(LocalizationHelpers.GetString("SalaryAdvance_CheckResult_Denied_CTA"));
                }
            }
        }

        private void ChangeLanguageClick(object sender, System.EventArgs e)
        {
            // The command runs without being awaited; any failure is passed to the view model's
            // ErrorHandler through FireAndForgetSafeAsync.
            ViewModel?.ChangeLanguageAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        #endregion
    }
}
