/*
 * Shows the summary screen for a mobile recharge purchase in portrait only, bound to
 * MobileRechargeSummaryViewModel. Property changes on the view model drive the screen. A new
 * RechargeDetails rebuilds the detail list and refills the beneficiary, product, promo,
 * auto-renewal and referral sections, while the auto-renewal property syncs the switch. User
 * actions go the other way as fire-and-forget commands: the cancel button, each edit of the
 * referral code and a pressed auto-renewal switch each run a view-model command whose errors go to
 * the view model's ErrorHandler. Event handlers are attached in SubscribeToViewEvents and removed
 * in matching pairs in UnsubscribeFromViewEvents.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base;
using BelteZo.Base.Utilities;
using BelteZo.Core;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.MobileRecharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MobileRecharge;
using System;
using System.ComponentModel;
using BaseStringHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;
using Myc3Resources = BelteZo.Droid.Resource;

namespace BelteZo.Droid.Core.Recharge
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MobileRechargeSummaryActivity : ActivityBase<MobileRechargeSummaryViewModel>
    {
        private ButtonWithSpinner _cancelRechargeButton;
        private TextView _beneficiaryTextView;
        private TextView _rechargeTextView;
        private NestedRecyclerView _rechargeDetailsRecyclerView;
        private TextView _summaryTextView;
        private TextView _phoneNumberTextView;
        private TextView _beneficiaryNameTextView;
        private TextView _productDescriptionTextView;
        private AppCompatImageView _operatorLogoImageView;
        private AppCompatImageView _countryLogoImageView;
        private LinearLayout _mainSummaryLayout;
        private LinearLayout _promoDetailsLinearView;
        private TextView _promoDetailsTitleTextView;
        private TextView _promoDetailsSubTitleTextView;
        private TextInputLayoutEx _referralTextEdit;
        private SwitchCompat _autRenewalSwitch;
        private TextView _autoRenewalTitleTextView;
        private TextView _autoRenewalSubtitleTextView;
        private LinearLayout _autoRenewalMainLayout;

        protected override int LayoutId => Myc3Resources.Layout.activity_mobile_recharge_summary;

        protected override int StatusBarColorResourceId => Myc3Resources.Color.colorPrimary;

        protected override string MainMenuItem => "/mobilerecharge";

        public MobileRechargeSummaryActivity()
        {
        }

        /// <summary>
        /// The Android runtime uses this constructor to wrap an existing Java-side instance.
        /// </summary>
        public MobileRechargeSummaryActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #region ActivityBase

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // The detail list is rebuilt on every binding refresh as well, not only when
            // RechargeDetails changes.
            SetupTransactionSummaryRecyclerView();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(MobileRechargeSummaryViewModel.RechargeDetails):
                    // A new RechargeDetails rebuilds the list and also refreshes every summary
                    // section from the view model.
                    SetupTransactionSummaryRecyclerView();
                    SetupRechargeDetails();
                    break;

                // This case matches a literal property name, so the view model must raise exactly
                // this string for the switch to follow.
                case "IsAutoRenewalActivated":
                    UpdateAutoRenewalStatus();
                    break;
            }
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // The cancel button is hidden while busy. A null state counts as not busy, so when
            // isBusy is null, GetValueOrDefault gives false and the button stays visible.
            UIHelpers.SetVisible(_cancelRechargeButton, isVisible: !isBusy.GetValueOrDefault());
        }

        protected override void FindControls()
        {
            base.FindControls();

            _beneficiaryTextView = FindViewById<TextView>(Myc3Resources.Id.lbl_beneficiary);
            _rechargeTextView = FindViewById<TextView>(Myc3Resources.Id.txt_mobile_operator);
            _rechargeDetailsRecyclerView = FindViewById<NestedRecyclerView>(Myc3Resources.Id.rvList);
            _cancelRechargeButton = FindViewById<ButtonWithSpinner>(Myc3Resources.Id.btn_cancel_recharge);
            _summaryTextView = FindViewById<TextView>(Myc3Resources.Id.lbl_summary);
            _phoneNumberTextView = FindViewById<TextView>(Myc3Resources.Id.txt_phone_number);
            _productDescriptionTextView = FindViewById<TextView>(Myc3Resources.Id.txt_amount);
            _beneficiaryNameTextView = FindViewById<TextView>(Myc3Resources.Id.txt_beneficiary_name);
            _operatorLogoImageView = FindViewById<AppCompatImageView>(Myc3Resources.Id.img_operator_logo);
            _countryLogoImageView = FindViewById<AppCompatImageView>(Myc3Resources.Id.img_country_logo);
            _mainSummaryLayout = FindViewById<LinearLayout>(Myc3Resources.Id.linear_main_summary);
            _promoDetailsTitleTextView = FindViewById<TextView>(Myc3Resources.Id.txt_promo_code_title);
            _promoDetailsSubTitleTextView = FindViewById<TextView>(Myc3Resources.Id.txt_dynamic_subtitle);
            _promoDetailsLinearView = FindViewById<LinearLayout>(Myc3Resources.Id.linear_promo_summary);
            _referralTextEdit = FindViewById<TextInputLayoutEx>(Myc3Resources.Id.edit_text_code_input);
            _autRenewalSwitch = FindViewById<SwitchCompat>(Myc3Resources.Id.autoRenewalSwitch);
            _autoRenewalTitleTextView = FindViewById<TextView>(Myc3Resources.Id.txt_auto_renewal);
            _autoRenewalSubtitleTextView = FindViewById<TextView>(Myc3Resources.Id.autoRenewalSubtitleTextView);
            _autoRenewalMainLayout = FindViewById<LinearLayout>(Myc3Resources.Id.autoRenewalLinearLayout);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(_rechargeTextView, LocalizationHelpers.GetString("LocalRecharge_Recharge_Title"));
            UIHelpers.SetText(_beneficiaryTextView, LocalizationHelpers.GetString("Beneficiary"));
            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("Make_Recharge"));
            UIHelpers.SetText(_summaryTextView, LocalizationHelpers.GetString("Summary"));
            UIHelpers.SetText(_cancelRechargeButton, LocalizationHelpers.GetString("CTA_CancelRecharge"));
            SetupReferralTextInput();
        }

        private void SetupReferralTextInput()
        {
            _referralTextEdit?.SetHintWhenFocused(LocalizationHelpers.GetString("MobileRechargeTransferReferralPlaceholderNotMarked"));
            _referralTextEdit?.SetHint(LocalizationHelpers.GetString("MobileRechargeTransferReferralPlaceholder"));
            _referralTextEdit?.SetInputType(InputTypes.TextVariationVisiblePassword);
        }

        /// <summary>
        /// Shows the soft keyboard for the referral field when it gains focus and hides the
        /// keyboard when it loses focus.
        /// </summary>
        private void EditTextFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                KeyboardHelper.ShowSoftKeyboard(_referralTextEdit.EditText);
            }
            else
            {
                KeyboardHelper.HideSoftKeyboard();
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(_cancelRechargeButton, OnCancelRechargeButtonClick);
            // Each handler attached here has a matching detach in UnsubscribeFromViewEvents under
            // the same null checks, and the two lists must stay in step.
            if (_referralTextEdit != null)
            {
                _referralTextEdit.EditText.TextChanged += ReferralCodeTextChanged;
                _referralTextEdit.EditText.FocusChange += EditTextFocusChange;
            }
            if (_autRenewalSwitch != null)
            {
                _autRenewalSwitch.CheckedChange += AutoRenewalSwitchCheckedChange;
            }
        }

        private void ReferralCodeTextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every text change with the field's full current text, not just the changed
            // part, and the command task is not awaited.
            ViewModel?.UpdateReferralCodeAsyncCommand?.ExecuteAsync(_referralTextEdit?.EditText?.Text).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_cancelRechargeButton, OnCancelRechargeButtonClick);
            if (_referralTextEdit != null)
            {
                _referralTextEdit.EditText.TextChanged -= ReferralCodeTextChanged;
                _referralTextEdit.EditText.FocusChange -= EditTextFocusChange;
            }
            if (_autRenewalSwitch != null)
            {
                _autRenewalSwitch.CheckedChange -= AutoRenewalSwitchCheckedChange;
            }

            // The base unsubscribe runs after this class removes its own handlers, which is the
            // reverse of the order in SubscribeToViewEvents.
            base.UnsubscribeFromViewEvents();
        }

        #endregion ActivityBase

        private void SetupTransactionSummaryRecyclerView()
        {
            if (_rechargeDetailsRecyclerView == null)
            {
                return;
            }

            // Each call creates a fresh adapter and a fresh layout manager, and both replace the
            // ones set before.
            MobileRechargeDetailsAdapter adapter = new(this);
            // RechargeDetails is passed as null when there is no view model.
            adapter.SetData(ViewModel?.RechargeDetails);

            _rechargeDetailsRecyclerView.SetAdapter(adapter);
            _rechargeDetailsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
        }

        private void OnCancelRechargeButtonClick(object sender, EventArgs e)
        {
            ViewModel?.CancelRechargeAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void SetupRechargeDetails()
        {
            // These are the defaults for a beneficiary: the phone number and the full name. The
            // calling-card branch below overwrites both views.
            UIHelpers.SetText(_phoneNumberTextView, ViewModel.SelectedBeneficiary?.PhoneNumber.FormatUserPhoneNumberForDisplay());
            UIHelpers.SetText(_beneficiaryNameTextView, ViewModel.SelectedBeneficiary?.FullName);
            ImageHelpers.SetImageResourceEx(_operatorLogoImageView, this, ViewModel.TransactionDetails?.SelectedProduct?.ProviderLogoURL, round: false);

            // DescriptiveDisplayName is preferred, and DisplayName is used when it is null, empty
            // or whitespace; for example, a descriptive name of "  " with the display name "Plan
            // A" shows "Plan A".
            string productDescription = !string.IsNullOrWhiteSpace(ViewModel?.TransactionDetails?.SelectedProduct?.DescriptiveDisplayName)
                                           ? ViewModel?.TransactionDetails?.SelectedProduct?.DescriptiveDisplayName
                                           : ViewModel?.TransactionDetails?.SelectedProduct?.DisplayName;

            UIHelpers.SetText(_productDescriptionTextView, productDescription);

            // The method type is read from the shared navigation parameters rather than from the
            // view model, so it holds whatever value was last stored there.
            string methodType = NavigationServiceParameters.MobileRecharge.MethodType;
            // The product line is shown only when it has text and the method type is not
            // LocalCallingCards, compared via EqualsCI. The same LocalCallingCards check hides the
            // country flag below.
            bool isProductDescriptionVisible = !string.IsNullOrWhiteSpace(productDescription)
                                               && !BaseStringHelpers.EqualsCI(methodType, "LocalCallingCards");
            UIHelpers.SetVisible(_productDescriptionTextView, isProductDescriptionVisible);

            UIHelpers.SetVisible(_mainSummaryLayout);

            int countryFlagResourceId = ResourceHelpers.GetCountryFlagResourceId(this, ViewModel?.TransactionDetails?.SelectedProduct?.CountryCode);
            ImageHelpers.SetImageResourceEx(_countryLogoImageView, this, countryFlagResourceId);
            UIHelpers.SetVisible(_countryLogoImageView, !BaseStringHelpers.EqualsCI(methodType, "LocalCallingCards"));

            // For both calling-card method types, the phone-number view shows the product's
            // DisplayName and the beneficiary-name view shows validity instead of a name.
            if (BaseStringHelpers.EqualsCI(methodType, "CallingCards") ||
               BaseStringHelpers.EqualsCI(methodType, "LocalCallingCards"))
            {
                UIHelpers.SetText(_phoneNumberTextView, ViewModel?.TransactionDetails?.SelectedProduct?.DisplayName);

                if (!string.IsNullOrWhiteSpace(ViewModel?.TransactionDetails?.SelectedProduct?.ValidityPeriodIso))
                {
                    string validity = LocalizationHelpers.GetString("MobileRecharge_Summary_ValidFor");
                    // The MobileRecharge_Summary_ValidFor template receives the string from
                    // GetFormattedValidityInDays as its first format argument.
                    string validityString = StringsHelpers.GetFormattedValidityInDays(ViewModel?.TransactionDetails?.SelectedProduct?.ValidityPeriodIso);

                    string formattedValidity = string.Format(validity, validityString);

                    UIHelpers.SetText(_beneficiaryNameTextView, formattedValidity);
                }
                else
                {
                    UIHelpers.SetVisible(_beneficiaryNameTextView, false);
                }
            }

            // The promo block is shown when a discount applies and hidden otherwise.
            if (ViewModel?.TransactionDetails?.DiscountedAmount != null)
            {
                UIHelpers.SetVisible(_promoDetailsLinearView);
                UIHelpers.SetText(_promoDetailsTitleTextView, ViewModel?.TransactionDetails?.DiscountedAmount?.Title);
                UIHelpers.SetText(_promoDetailsSubTitleTextView, ViewModel?.TransactionDetails?.DiscountedAmount?.Description);
            }
            else
            {
                UIHelpers.SetVisible(_promoDetailsLinearView, false);
            }

            UIHelpers.SetText(_autoRenewalTitleTextView, LocalizationHelpers.GetString("MR_AutoRenewal_Title"));
            // The description template gets the auto-renewal validity as argument {0} and the
            // total amount as argument {1}; null arguments are formatted as empty text.
            UIHelpers.SetText(_autoRenewalSubtitleTextView,
                              string.Format(LocalizationHelpers.GetString("MR_AutoRenewal_Description"),
                                            ViewModel?.TransactionDetails?.AutoRenewalDetails?.Validity,
                                            ViewModel?.TransactionDetails?.TotalAmount.Amount));
            // The auto-renewal block is shown only when the transaction reports eligibility and
            // IsAutoRenewalEnabledInFirebase is true. A missing view model, missing transaction
            // details or missing renewal details count as false.
            bool isEligibleForAutoRenewal = ViewModel?.TransactionDetails?.AutoRenewalDetails?.IsEligibleForAutoRenewal == true;
            bool isAutoRenewalEnabled = ViewModel?.IsAutoRenewalEnabledInFirebase ?? false;

            UIHelpers.SetVisible(_autoRenewalMainLayout, isEligibleForAutoRenewal && isAutoRenewalEnabled);

            // The referral input is shown only when the profile has neither local nor
            // international mobile recharge transactions; for example,
            // HasLocalMobileRechargeTransactions being true hides it.
            bool isReferralFeatureEnabled = ViewModel?.UserProfile?.HasLocalMobileRechargeTransactions == true
                                            || ViewModel?.UserProfile?.HasInternationalMobileRechargeTransactions == true;
            UIHelpers.SetVisible(_referralTextEdit, !isReferralFeatureEnabled);
        }

        private void UpdateAutoRenewalStatus()
        {
            // There is nothing to update before the switch has been found or when there is no view
            // model.
            if (_autRenewalSwitch == null || ViewModel == null)
            {
                return;
            }

            // A missing transaction, product or flag leaves the switch unchecked.
            _autRenewalSwitch.Checked = ViewModel.TransactionDetails?.SelectedProduct?.IsAutoRenewalActivated == true;
        }

        private void AutoRenewalSwitchCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Only changes made while the switch is pressed are forwarded, so setting Checked in
            // code, as UpdateAutoRenewalStatus does, does not send a command by itself. The cast
            // assumes the sender is a CompoundButton.
            if (e != null && ((CompoundButton)sender).Pressed)
            {
                ViewModel?.UpdateAutoRechargeToggleAsyncCommand?.ExecuteAsync(e.IsChecked).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
            }

        }
    }
}
