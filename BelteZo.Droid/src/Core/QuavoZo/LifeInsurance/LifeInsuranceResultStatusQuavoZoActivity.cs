/*
 * Shows the screen after a nominee has been added to a life insurance policy: a fixed title, a
 * main image, a list of policy detail lines, a continue button and an optional skip link. Views
 * are found, styled, then bound. When the view model reports a change of
 * LifeInsuranceAddNomineeResponseQuavoZo, the policy detail strings go into a fresh
 * LifeInsuranceAddNomineeResultStatusQuavoZoAdapter. The list's layout manager is set earlier in
 * UpdateBindings, and both buttons only forward to view-model commands.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;


namespace BelteZo.Droid.Core.QuavoZo.LifeInsurance
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class LifeInsuranceResultStatusQuavoZoActivity : ActivityBase<LifeInsuranceResultStatusQuavoZoViewModel>
    {

        ConstraintLayout _mainBackground;
        ButtonWithSpinner _continueCTAButton;
        Android.Widget.TextView _skipTextView;
        Android.Widget.TextView _lifeInsuranceSuccessfulTitleTextView;
        RecyclerView _lifeInsuranceSuccessfulDetailsRecyclerView;
        AppCompatImageView _lifeInsuranceMainImageView;

        protected override int LayoutId => Resource.Layout.activity_life_insurance_result_status_quavozo;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (Window?.DecorView != null)
            {
                // Zero clears every system UI visibility flag on the decor view, leaving the
                // default visible status and navigation bars.
                Window.DecorView.SystemUiVisibility = 0;
            }
        }

        protected override void FindControls()
        {
            base.FindControls();

            _mainBackground = FindViewById<ConstraintLayout>(Resource.Id.mainBackground);
            _continueCTAButton = FindViewById<ButtonWithSpinner>(Resource.Id.continueCTAButton);
            _skipTextView = FindViewById<Android.Widget.TextView>(Resource.Id.skipTextView);
            _lifeInsuranceSuccessfulTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.lifeInsuranceSuccessfulTitleTextView);
            _lifeInsuranceMainImageView = FindViewById<AppCompatImageView>(Resource.Id.lifeInsuranceMainImage);
            _lifeInsuranceSuccessfulDetailsRecyclerView = FindViewById<RecyclerView>(Resource.Id.lifeInsuranceSuccessfulDetailsRecyclerView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _lifeInsuranceSuccessfulTitleTextView.SetText(LocalizationHelpers.GetString("QuavoZo_Nominee_Added_Successfully"));
            _continueCTAButton?.SetButtonType(Models.Buttons.ButtonStyleType.Button1Yellow);

            if (_continueCTAButton != null)
            {
                _continueCTAButton.Enabled = true;
            }

            // Padding the root by the navigation bar height keeps bottom content above that bar;
            // an exception in the padding or either gradient call is caught so the skip link below
            // still gets hidden.
            try
            {
                _mainBackground.SetPadding(0, 0, 0, Helpers.ThemeHelpers.GetNavigationBarHeight(this));
                _mainBackground.SetQuavoZoLayoutBackgroundGradient(Resource.Color.c3_pah_dark_grey, Resource.Color.c3_pah_very_dark_grey);
                this.SetQuavoZoMainGradient(Resource.Color.c3_pah_dark_grey, Resource.Color.c3_pah_very_dark_grey);
            }
            catch
            {
              
            }

            // Hidden by default; SetupSkipButton, run from UpdateBindings, decides whether it is
            // shown.
            _skipTextView.SetVisible(false);
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // Only the layout manager is attached here; the adapter arrives later in
            // UpdateLifeInsuranceResults, when the response property changes.
            SetupSkipButton();
            SetupContinueButton();
            SetupLifeInsuranceResults();
        }

        private void SetupSkipButton()
        {
            // A true result from the view model hides the skip link; false shows it with a
            // localized label.
            if (ViewModel.SetupSkipButton())
            {
                _skipTextView?.SetVisible(false);
            }
            else
            {
                _skipTextView?.SetVisible(true);

                if (_skipTextView != null)
                {
                    _skipTextView?.SetText(LocalizationHelpers.GetString("CreateAccount_Email_Skip"));
                    // OR-ing in UnderlineText keeps whatever paint flags are already set and adds
                    // the underline.
                    _skipTextView.PaintFlags = _skipTextView.PaintFlags | Android.Graphics.PaintFlags.UnderlineText;
                }
            }
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only this property rebuilds the list; other property names are left to the base
            // handling.
            if (propertyName == nameof(LifeInsuranceResultStatusQuavoZoViewModel.LifeInsuranceAddNomineeResponseQuavoZo))
                UpdateLifeInsuranceResults();
        }

        private void SetupContinueButton()
        {
            var title = ViewModel?.GetCtaButtonTitle();
            // A null title keeps whatever text the button already shows.
            if (title is not null)
                _continueCTAButton?.SetText(title);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _continueCTAButton.BindClick(OnContinueButtonClick);
            _skipTextView.BindClick(SkipLifeInsuranceSuccessfulTextClick);
        }

        private void OnContinueButtonClick(object sender, EventArgs e)
        {
            // The command runs without being awaited; its failures go to the view model's
            // ErrorHandler instead of surfacing in the click handler.
            ViewModel?.ContinueAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void SetupLifeInsuranceResults()
        {
            // With no RecyclerView in the layout, list setup is skipped.
            if (_lifeInsuranceSuccessfulDetailsRecyclerView == null)
            {
                return;
            }

            // Set manager
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(this);
            _lifeInsuranceSuccessfulDetailsRecyclerView.SetLayoutManager(linearLayoutManager);
        }

        private void UpdateLifeInsuranceResults()
        {
            // The main image is set even when the response carries no policy details.
            _lifeInsuranceMainImageView.SetImageResource(Resource.Drawable.life_insurance_detail);

            var lifeInsuranceSuccessfulDetails = ViewModel?.LifeInsuranceAddNomineeResponseQuavoZo?.Data?.PolicyDetails;
            // A null detail list leaves any earlier adapter in place; an empty list gives an
            // adapter with zero rows.
            if (lifeInsuranceSuccessfulDetails != null)
            {
                // Each change builds a new adapter instead of updating the existing one, so the
                // list is redrawn from scratch.
                var lifeInsuranceSuccessfulDetailsAdapter = new LifeInsuranceAddNomineeResultStatusQuavoZoAdapter(this);
                lifeInsuranceSuccessfulDetailsAdapter.SetData(ViewModel?.LifeInsuranceAddNomineeResponseQuavoZo?.Data?.PolicyDetails);
                _lifeInsuranceSuccessfulDetailsRecyclerView.SetAdapter(lifeInsuranceSuccessfulDetailsAdapter);
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Unbinding passes the same method groups SubscribeToViewEvents bound, so the handlers
            // match and are removed.
            _continueCTAButton.UnbindClick(OnContinueButtonClick);
            _skipTextView.UnbindClick(SkipLifeInsuranceSuccessfulTextClick);

            base.UnsubscribeFromViewEvents();
        }

        private void SkipLifeInsuranceSuccessfulTextClick(object sender, EventArgs e)
        {
            // Same fire-and-forget pattern as the continue button, routed to the view model's skip
            // command and its ErrorHandler.
            ViewModel?.GoToOnboardingLifeInusranceShipAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
    }
}
