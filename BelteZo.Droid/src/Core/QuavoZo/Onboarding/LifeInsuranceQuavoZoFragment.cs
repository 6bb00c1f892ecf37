/*
 * Shows a life insurance card whose status depends only on whether the view model's policy details
 * carry nominee details. FindControls caches the views, and SetupControls applies the fixed icon,
 * title, gradient and hidden buttons. UpdateLifeInsuranceCardDetails then redraws the status on
 * every binding refresh and whenever LifeInsurancePolicyDetails changes. Missing nominee details
 * give a pending title, an info icon and the add-nominee button. Otherwise the card shows an
 * active title, a success icon and the see-details button. Both buttons run the same
 * nominee-details navigation command.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Buttons;

namespace BelteZo.Droid.Core.QuavoZo.Onboarding
{
    public class LifeInsuranceQuavoZoFragment : FragmentBase<LifeInsuranceCardViewModel>
    {
        #region Private Data Members

        private AppCompatImageView _valuePropsIconImageView;
        private TextView _policyOwnerNameTextView;
        private TextView _policyStatusTitleTextView;
        private AppCompatImageView _policyStatusImageView;
        private ConstraintLayout _lifeInsuranceMainLayout;
        private ButtonWithSpinner _buttonSeeDetails;
        private ButtonWithSpinner _buttonAddNominee;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.fragment_c3pp_life_insurance;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Each view is looked up by id before the base call, and FindViewById gives null when the
        /// layout has no such id.
        /// </summary>
        protected override void FindControls(View view)
        {
            _policyStatusImageView = view.FindViewById<AppCompatImageView>(Resource.Id.lifeInsuranceQuavoZoFragment_policyStatusImageView);
            _policyOwnerNameTextView = view.FindViewById<TextView>(Resource.Id.lifeInsuranceQuavoZoFragment_policyOwnerNameTextView);
            _policyStatusTitleTextView = view.FindViewById<TextView>(Resource.Id.lifeInsuranceQuavoZoFragment_policyStatusTitleTextView);
            _lifeInsuranceMainLayout = view.FindViewById<ConstraintLayout>(Resource.Id.lifeInsuranceQuavoZo_ConstraintLayout);
            _valuePropsIconImageView = view.FindViewById<AppCompatImageView>(Resource.Id.lifeInsuranceQuavoZoFragment_valuePropsIconImageView);
            _buttonSeeDetails = view.FindViewById<ButtonWithSpinner>(Resource.Id.lifeInsuranceQuavoZoFragment_buttonSeeDetails);
            _buttonAddNominee = view.FindViewById<ButtonWithSpinner>(Resource.Id.lifeInsuranceQuavoZoFragment_buttonAddNominee);
            base.FindControls(view);
        }

        /// <summary>
        /// After the base refresh, the card is redrawn from the current view model, so its status
        /// is right before any property-change notification arrives.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdateLifeInsuranceCardDetails();
        }

        protected override void SetupControls(View view)
        {
            _valuePropsIconImageView?.SetImageResource(Resource.Drawable.c3plus_value_props_life_insurance);
            // Both buttons start hidden, and UpdateLifeInsuranceCardDetails later makes exactly
            // one of them visible.
            _buttonSeeDetails.SetVisible(false);
            _buttonAddNominee.SetVisible(false);
            _policyOwnerNameTextView?.SetText(LocalizationHelpers.GetString("QuavoZo_Life_Insurance_Title"));
            // Paints the card background as a gradient built from the login start colour and the
            // floating background colour.
            _lifeInsuranceMainLayout.SetQuavoZoLifeInsuranceCardGradient(Resource.Color.color_login_C3pp_start, Resource.Color.color_background_floating, 16);
            _policyOwnerNameTextView?.SetTextColor(ResourceHelpers.GetColor(Activity, Resource.Color.color_white));
            base.SetupControls(view);
        }

        protected override void SubscribeToViewEvents()
        {
            // Both buttons share one handler, so add-nominee and see-details start the same view
            // model command.
            _buttonAddNominee?.BindClick(NavigateToNomineeDetails);
            _buttonSeeDetails?.BindClick(NavigateToNomineeDetails);
            base.SubscribeToViewEvents();
        }

        private void NavigateToNomineeDetails(object sender, EventArgs e)
        {
            // Each link is null-conditional, so a missing view model or command makes the tap do
            // nothing. The task is handed with ErrorHandler to FireAndForgetSafeAsync rather than
            // awaited, so the click handler returns at once.
            ViewModel?.NavigateToNomineeDetailsScreensAsyncCommand?.ExecuteAsync()?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            // Only a change to LifeInsurancePolicyDetails redraws the card; every property name
            // still reaches the base handler afterwards.
            if (propertyName == nameof(ViewModel.LifeInsurancePolicyDetails))
            {
                UpdateLifeInsuranceCardDetails();
            }

            base.OnViewModelPropertyChanged(propertyName);
        }

        private void UpdateLifeInsuranceCardDetails()
        {
            // Pending is true when the view model, the policy details or NomineeDetails is null.
            // For example, a policy whose NomineeDetails is null shows Add Nominee.
            bool isNomineeDetailsPending = ViewModel?.LifeInsurancePolicyDetails?.NomineeDetails == null;

            // Pending shows only the add-nominee button, and not pending shows only the
            // see-details button.
            _buttonSeeDetails.SetVisible(!isNomineeDetailsPending);
            _buttonAddNominee.SetVisible(isNomineeDetailsPending);

            _policyStatusTitleTextView?.SetText(isNomineeDetailsPending
                ? LocalizationHelpers.GetString("QuavoZo_Life_Insurance_Policy_Status_Pending_Details")
                : LocalizationHelpers.GetString("QuavoZo_Life_Insurance_Policy_Status_Active"));

            // The status text and the icon tint below use the same colour pair, so the title and
            // the icon always match.
            _policyStatusTitleTextView?.SetTextColor(isNomineeDetailsPending 
                ? ResourceHelpers.GetColor(Activity, Resource.Color.color_extra_focus) 
                : ResourceHelpers.GetColor(Activity, Resource.Color.color_buttons_primary_tint));

            _policyStatusImageView?.SetImageResource(isNomineeDetailsPending
                ? Resource.Drawable.icon_info
                : Resource.Drawable.icon_policy_success);

            // SrcIn keeps the icon's shape and replaces its colours with the chosen tint.
            _policyStatusImageView?.SetColorFilter(isNomineeDetailsPending
                ? ResourceHelpers.GetColor(Activity, Resource.Color.color_extra_focus)
                : ResourceHelpers.GetColor(Activity, Resource.Color.color_buttons_primary_tint), 
                PorterDuff.Mode.SrcIn);

            // Each branch rewrites its own button's text and look on every refresh, because the
            // state can switch either way while the fragment is alive.
            if(isNomineeDetailsPending)
            {
                _buttonAddNominee?.SetText(LocalizationHelpers.GetString("QuavoZo_Life_Insurance_Add_Nominee"));
                _buttonAddNominee?.SetButtonType(ButtonStyleType.TransparentBorderButton);
                _buttonAddNominee.SetVisible(true);
            }
            else
            {
                // The see-more label is built as formatted text with a semibold font family and
                // white colour, and is applied with SetTextFormatted instead of SetText.
                var buttonText = SpannableHelpers.GetFormattedText(Activity, Resource.Font.c3_primary_semibold_font_family, LocalizationHelpers.GetString("QuavoZo_Life_Insurance_See_More"), Resource.Color.color_white, 16);
                _buttonSeeDetails?.SetTextFormatted(buttonText);
                _buttonSeeDetails.SetVisible(true);
            }
        }

        /// <summary>
        /// Releases the three status views before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _policyOwnerNameTextView = null;
            _policyStatusTitleTextView = null;
            _policyStatusImageView = null;

            base.Cleanup();
        }
        #endregion
    }
}
