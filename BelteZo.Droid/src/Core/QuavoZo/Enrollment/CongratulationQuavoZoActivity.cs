/*
 * Shows the success screen at the end of a QuavoZo wizard, with its texts and images picked by
 * NavigationServiceParameters.WizardFlow. FindControls looks up the views by id. SetupControls
 * styles the button and paints a lava gradient on both the layout and the theme. Images are set in
 * UpdateBindings and again when the view model reports a change of SubscribeResponseQuavoZo, which
 * is also the only point where the title, subtitle and button texts are filled. Tapping the button
 * starts the view model's SubscribeAsyncCommand without waiting for it, and errors go to the view
 * model's ErrorHandler.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.QuavoZo;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Controls;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Base.Utilities;
using AndroidX.ConstraintLayout.Widget;

namespace BelteZo.Droid.Core.QuavoZo.Enrollment
{
    [Activity(Label = "CongratulationQuavoZoActivity")]
    public class CongratulationQuavoZoActivity : BelteZo.Droid.Base.ActivityBase<QuavoZoCongratulationViewModel>
    {
        #region Local variables

        private LinearLayout _mainBackground;
        /// <summary>
        /// Continue button. Its text comes from UpdateTitleAndSubtitle, and its click is bound in
        /// SubscribeToViewEvents and unbound in UnsubscribeFromViewEvents.
        /// </summary>
        private ButtonWithSpinner _continueCTAButton;
        private TextView _successTitleTextView;
        private TextView _successSubtitleTextView;
        private AppCompatImageView _infoImageView;
        private AppCompatImageView _secondaryImageView;

        #endregion

        #region Constructors

        #endregion

        #region Override methods and properties

        protected override int LayoutId => Resource.Layout.CongratulationQuavoZoActivity;

        protected override void FindControls()
        {
            base.FindControls();

            _mainBackground = FindViewById<LinearLayout>(Resource.Id.CongratulationQuavoZo_MainBackground);

            _successTitleTextView = FindViewById<TextView>(Resource.Id.CongratulationQuavoZo_SuccessTitleTextView);
            _successSubtitleTextView = FindViewById<TextView>(Resource.Id.CongratulationQuavoZo_SuccessSubtitleTextView);

            // Any view not found by its id leaves its field null. The null checks in the methods
            // below then skip that view.
            _continueCTAButton = FindViewById<ButtonWithSpinner>(Resource.Id.QuavoZo_Subscribe_CTAButton);

            _infoImageView = FindViewById<AppCompatImageView>(Resource.Id.CongratulationQuavoZo_SuccessInfoImageView);
            _secondaryImageView = FindViewById<AppCompatImageView>(Resource.Id.QuavoZo_SecondaryImageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Styles the button and makes it start enabled. Both steps are skipped when the button
            // was not found.
            _continueCTAButton?.SetButtonType(BelteZo.Models.Buttons.ButtonStyleType.LiftLight80Height48RadiusTwoLinesBlueColorTextSize14);
            if (_continueCTAButton != null) _continueCTAButton.Enabled = true;

            // Any exception from the padding or gradient calls is swallowed. Setup then goes on
            // with whichever of these steps had already been applied.
            try
            {
                // Side padding of 16 dp is converted to pixels. The bottom padding equals the
                // navigation bar height, so the content sits above the system navigation bar.
                int horizontalPadding = DisplayHelpers.ConvertDpToPixels(this, 16);
                int bottomPadding = ThemeHelpers.GetNavigationBarHeight(this);
                _mainBackground?.SetPadding(horizontalPadding, 0, horizontalPadding, bottomPadding);
                // The same two gradient colors go to the layout background and the theme, so the
                // two match.
                GradientHelper.SetQuavoZoLayoutBackgroundGradient(
                    _mainBackground,
                    Resource.Color.quavoZoLavaGradientB,
                    Resource.Color.quavoZoLavaGradientF);

                ThemeHelpers.SetQuavoZoMainGradient(this, Resource.Color.quavoZoLavaGradientB, Resource.Color.quavoZoLavaGradientF);
            }
            catch
            {
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // Images are applied on every binding refresh, whether or not a subscribe response has
            // arrived yet.
            UpdateSuccessfulImageAndLogoImage();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only the subscribe response triggers the texts. Until it changes, the title,
            // subtitle and button keep the texts from the layout.
            if (propertyName == nameof(ViewModel.SubscribeResponseQuavoZo))
            {
                UpdateTitleAndSubtitle();
                UpdateSuccessfulImageAndLogoImage();
            }
        }

        /// <summary>
        /// ValuePropsQuavoZo shows the subscription-success texts. UnSubscribeQuavoZo shows the
        /// renewal-success texts and puts the onboarding video title on the button. Any other flow
        /// leaves the texts unchanged.
        /// </summary>
        private void UpdateTitleAndSubtitle()
                {
            switch (NavigationServiceParameters.WizardFlow)
                    {
                case WizardFlow.ValuePropsQuavoZo:
                
                if (_successTitleTextView != null) UIHelpers.SetText(_successTitleTextView, LocalizationHelpers.GetString("QuavoZo_Successful_Title"));
                if (_successSubtitleTextView != null) UIHelpers.SetText(_successSubtitleTextView, LocalizationHelpers.GetString("QuavoZo_Successful_SubTitle"));
                if (_continueCTAButton != null) UIHelpers.SetText(_continueCTAButton, LocalizationHelpers.GetString("QuavoZo_Successful_CTA_Title"));
                break;
                case WizardFlow.UnSubscribeQuavoZo:
                
                if (_successTitleTextView != null) UIHelpers.SetText(_successTitleTextView, LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Renew_Successfull"));
                if (_successSubtitleTextView != null) UIHelpers.SetText(_successSubtitleTextView, LocalizationHelpers.GetString("QuavoZo_UnSubscribe_Renew_Successfull_SubTitle"));
                if (_continueCTAButton != null) UIHelpers.SetText(_continueCTAButton, LocalizationHelpers.GetString("QuavoZo_Onboarding_Video_CTA_Button_Title"));
                        break;
                    }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(_continueCTAButton, OnContinueButtonClick);
        }

        private void OnContinueButtonClick(object sender, EventArgs e)
        {
            // The click handler returns at once while SubscribeAsyncCommand runs.
            // FireAndForgetSafeAsync receives ViewModel.ErrorHandler to deal with failures.
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.SubscribeAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Uses the same method group as the bind call, so the handler that was added is the
            // one removed. The steps run in the reverse order of SubscribeToViewEvents, with base
            // last.
            UIHelpers.UnbindClick(_continueCTAButton, OnContinueButtonClick);

            base.UnsubscribeFromViewEvents();
        }

        #endregion

        #region View/Local methods

        /// <summary>
        /// Both handled flows show the same success icon and light logo. Other flows leave the two
        /// image views untouched.
        /// </summary>
        private void UpdateSuccessfulImageAndLogoImage()
                {
            switch (NavigationServiceParameters.WizardFlow)
            {
                case WizardFlow.ValuePropsQuavoZo:
                    ImageHelpers.SetImageResourceEx(_infoImageView, this, Resource.Drawable.ic_success_line, 0, 0);
                    ImageHelpers.SetImageResourceEx(_secondaryImageView, this, Resource.Drawable.quavozo_logo_light, 0, 0);
                    break;
                case WizardFlow.UnSubscribeQuavoZo:
                    ImageHelpers.SetImageResourceEx(_infoImageView, this, Resource.Drawable.ic_success_line, 0, 0);
                    ImageHelpers.SetImageResourceEx(_secondaryImageView, this, Resource.Drawable.quavozo_logo_light, 0, 0);
                    break;
            }
        }

        #endregion
    }
}
