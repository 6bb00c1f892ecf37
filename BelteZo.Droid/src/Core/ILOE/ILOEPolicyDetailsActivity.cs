/*
 * Shows an ILOE policy's details, its installment breakdown and its renewal state on a portrait
 * screen, and lets the user switch automatic payment on or off. FindControls looks up the views.
 * SetupControls then attaches the installment list's layout manager and hides the status, renewal
 * parts and continue button until data arrives. After that the view model drives the screen:
 * OnViewModelPropertyChanged sends each of three property names to its own update method, and
 * those methods read view model state and write views. The auto-payment switch is the one path
 * back, sending its new checked value to the view model's auto-payment command.
 */
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.ILOE;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using Android.Views;
using Android.App;
using Android.Content.PM;
using Android.OS;
using BelteZo.Models.Buttons;
using BelteZo.Models;
using BelteZo.Localization;
using BelteZo.Models.ILOE;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.ILOE;

[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
public class ILOEPolicyDetailsActivity : ActivityBase<ILOEPolicyDetailsViewModel>
{
    #region Fields

    private TextView? _nameTextView;
    private TextView? _mobileNumberTextView;
    private TextView? _policyNumberTextView;
    private TextView? _paymentOptionTextView;
    private TextView? _expiryDateTextView;
    private TextView? _allYearPaidTextView;
    private TextView? _autoPaymentTitleTextView;
    private TextView? _paidInstallmentsCountTextView;
    private TextView? _remainingAmountTextView;
    private TextView? _statusTextView;

    private TextView? _renewalTitleTextView;
    private TextView? _renewalSubTitleTextView;

    private SwitchCompat? _autoPaymentSwitch;

    private LinearLayout? _allYearPaidLayout;

    private LinearLayout? _installmentsBreakdownLayout;
    private LinearLayout? _renewalLayout;
    private LinearLayout? _policyStatusLayout;

    private AppCompatImageView? _renewalIconImageView;

    private RecyclerView? _installmentsRecyclerView;

    /// <summary>
    /// Created on the first installments update and reused afterwards, so later updates only
    /// replace its data.
    /// </summary>
    private ILOEPolicyInstallmentsAdapter? _installmentsAdapter;

    #endregion Fields

    #region Overriden Methods

    protected override int LayoutId => Resource.Layout.activity_iloe_policy_details;

    protected override int NavigationColorResourceId => Resource.Color.iloe_blue_color;

    protected override int StatusBarColorResourceId => Resource.Color.iloe_blue_color;

    protected override void FindControls()
    {
        base.FindControls();
        _nameTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_policy_name_text_view);
        _mobileNumberTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_policy_mobile_number_text_view);
        _policyNumberTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_policy_number_text_view);
        _paymentOptionTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_policy_payment_option_text_view);
        _expiryDateTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_policy_expiry_date_text_view);
        _allYearPaidTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_policy_status_all_year_paid_text_view);

        _autoPaymentTitleTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_auto_payment_status_title_text_view);
        _allYearPaidLayout = FindViewById<LinearLayout>(Resource.Id.iloe_policy_details_activity_policy_status_all_year_paid_layout);

        _installmentsRecyclerView = FindViewById<RecyclerView>(Resource.Id.iloe_policy_details_activity_installments_recycler_view);
        _installmentsBreakdownLayout = FindViewById<LinearLayout>(Resource.Id.iloe_policy_details_activity_installments_breakdown_layout);
        _paidInstallmentsCountTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_paid_installments_count_text_view);
        _remainingAmountTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_remaining_amount_text_view);

        _autoPaymentSwitch = FindViewById<SwitchCompat>(Resource.Id.iloe_policy_details_activity_auto_payment_status_switch);

        _statusTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_policy_status_text_view);

        _renewalTitleTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_policy_status_layout_title_text_view);
        _renewalSubTitleTextView = FindViewById<TextView>(Resource.Id.iloe_policy_details_activity_policy_status_layout_sub_title_text_view);
        _renewalLayout = FindViewById<LinearLayout>(Resource.Id.iloe_policy_details_activity_policy_status_layout);
        _renewalIconImageView = FindViewById<AppCompatImageView>(Resource.Id.iloe_policy_details_activity_policy_status_layout_icon_image_view);
        _policyStatusLayout = FindViewById<LinearLayout>(Resource.Id.iloe_policy_details_activity_status_layout);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        // The layout manager is attached during setup, before any data arrives, because
        // UpdateInstallmentsRecyclerView only sets the adapter and its data.
        SetupInstallmentsRecyclerView();

        _autoPaymentTitleTextView?.SetText(LocalizationHelpers.GetString(nameof(Strings.ILOE_PolicyDetails_AutoPaymentTitle)));

        // The status block, renewal block, its title, subtitle and icon, and the continue button
        // all start hidden. SetupRenewalComponent reveals only the parts the loaded policy status
        // calls for, so a policy with no status keeps them hidden.
        _policyStatusLayout.SetVisible(false, false);
        _renewalLayout.SetVisible(false, false);
        _renewalTitleTextView.SetVisible(false, false);
        _renewalSubTitleTextView.SetVisible(false, false);
        _renewalIconImageView.SetVisible(false, false);
        ContinueButton.SetVisible(false, false);
    }

    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);

        // Each property name has its own updater, so a change to one part of the view model
        // redraws only the views tied to it. Any other name gets only the base handling.
        if (propertyName == nameof(ILOEPolicyDetailsViewModel.ILOESubscriptionDetailsV2))
        {
            UpdatePolicyDetails();
        }
        else if (propertyName == nameof(ILOEPolicyDetailsViewModel.InstallmentsBreakdown))
        {
            UpdateInstallmentDetails();
        }
        else if (propertyName == nameof(ILOEPolicyDetailsViewModel.IsAutoPaymentEnabled))
        {
            UpdateAutoPaymentStatus();
        }
    }

    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();

        if (_autoPaymentSwitch != null)
        {
            _autoPaymentSwitch.CheckedChange += AutoPaymentSwitchCheckedChange;
        }
    }

    protected override void UnsubscribeFromViewEvents()
    {
        // Detaching before the base call mirrors SubscribeToViewEvents, which attaches after it,
        // so the handler added there is the one removed here.
        if (_autoPaymentSwitch != null)
        {
            _autoPaymentSwitch.CheckedChange -= AutoPaymentSwitchCheckedChange;
        }

        base.UnsubscribeFromViewEvents();
    }

    #endregion Overriden Methods

    #region Private Methods

    private void AutoPaymentSwitchCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs eventArgs)
    {
        if (eventArgs == null) return;

        // The new checked state goes straight to the command. The task is not awaited, so failures
        // reach the view model's error handler rather than this event handler.
        ViewModel?
            .UpdateAutoPaymentAsyncCommand?
            .ExecuteAsync(eventArgs.IsChecked)
            .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
    }

    private void UpdatePolicyDetails()
    {
        // Without policy details nothing is written, so the views keep what they showed before.
        // The status label and renewal block are also left untouched in that case.
        if (ViewModel?.ILOESubscriptionDetailsV2?.PolicyDetails == null) return;

        _nameTextView?.SetText(ViewModel?.ILOESubscriptionDetailsV2?.PolicyDetails?.Name);
        _policyNumberTextView?.SetText(ViewModel?.ILOESubscriptionDetailsV2?.PolicyDetails?.PolicyNumber);
        _mobileNumberTextView?.SetText(ViewModel?.ILOESubscriptionDetailsV2?.PolicyDetails?.MobileNumber);
        _paymentOptionTextView?.SetText(ViewModel?.ILOESubscriptionDetailsV2?.PolicyDetails?.PaymentOption);
        // ToShortDateString formats with the current culture; a missing expiry date passes null to
        // SetText.
        _expiryDateTextView?.SetText(ViewModel?.ILOESubscriptionDetailsV2?.PolicyDetails?.ExpiryDate?.ToShortDateString());

        // Both helpers read parts of ILOESubscriptionDetailsV2 beyond PolicyDetails, and they run
        // only after the guard above has confirmed PolicyDetails is present.
        UpdateStatusLabel();
        SetupRenewalComponent();
    }

    private void UpdateInstallmentDetails()
    {
        if (ViewModel == null || ViewModel.InstallmentsBreakdown == null) return;

        // The localized template receives the paid count as its first argument and the total as
        // its second. For 3 paid out of 12, the values are passed as 3 then 12.
        _paidInstallmentsCountTextView.SetText(string.Format(LocalizationHelpers.GetString(nameof(Strings.ILOE_PolicyDetails_PaidInstallmentsCount)), ViewModel?.InstallmentsBreakdown?.PaidInstallmentsCount, ViewModel?.InstallmentsBreakdown?.TotalInstallmentsCount));
        // Only the Amount value of RemainingAmount is formatted in; string.Format renders a null
        // argument as an empty string.
        _remainingAmountTextView.SetText(string.Format(LocalizationHelpers.GetString(nameof(Strings.ILOE_PolicyDetails_RemainingAmount)), ViewModel?.InstallmentsBreakdown?.RemainingAmount?.Amount));

        // The breakdown block is revealed only here, after both of its texts have been filled in.
        _installmentsBreakdownLayout.SetVisible(true);

        UpdateInstallmentsRecyclerView();
    }

    private void UpdateAutoPaymentStatus()
    {
        if (_autoPaymentSwitch == null || ViewModel == null) return;

        _autoPaymentSwitch.Checked = ViewModel.IsAutoPaymentEnabled;
    }

    private void SetupInstallmentsRecyclerView()
    {
        if (_installmentsRecyclerView == null) return;

        // LinearLayoutManager defaults to a vertical list.
        var layoutManager = new LinearLayoutManager(this);
        _installmentsRecyclerView.SetLayoutManager(layoutManager);
    }

    private void UpdateInstallmentsRecyclerView()
    {
        if (_installmentsRecyclerView == null) return;

        // The adapter is built on the first update with the view model's pay-now command, which is
        // captured once at that point. Later breakdown changes only call SetData with the current
        // installment list.
        if(_installmentsAdapter == null)
        {
            _installmentsAdapter = new ILOEPolicyInstallmentsAdapter(ViewModel?.PayNowAsyncCommand);
            _installmentsRecyclerView.SetAdapter(_installmentsAdapter);
        }

        _installmentsAdapter.SetData(ViewModel?.InstallmentsBreakdown?.Installments);
    }

    private void UpdateStatusLabel()
    {
        if (_statusTextView != null)
        {
            // The label is filled only when the tag has both a title and a priority; otherwise its
            // text and background stay as before.
            if (ViewModel?.ILOESubscriptionDetailsV2.Tag?.TagTitle != null)
            {
                if(ViewModel?.ILOESubscriptionDetailsV2.Tag?.TagPriority != null)
                {
                    // The priority string is compared case-sensitively with the enum member names,
                    // so "High" matches but "high" does not. An unmatched priority keeps the
                    // current background but still sets the title.
                    switch (ViewModel.ILOESubscriptionDetailsV2.Tag.TagPriority)
                    {
                        case nameof(ILOEPolicyStatusPriority.High):
                            _statusTextView?.SetBackgroundResource(Resource.Drawable.rounded_rect_foreground_bg);
                            break;

                        case nameof(ILOEPolicyStatusPriority.Medium):
                            _statusTextView?.SetBackgroundResource(Resource.Drawable.rounded_rect_primary_bg);
                            break;

                        case nameof(ILOEPolicyStatusPriority.Low):
                            _statusTextView?.SetBackgroundResource(Resource.Drawable.rounded_rect_success_bg);
                            break;
                    }

                    _statusTextView.SetText(ViewModel?.ILOESubscriptionDetailsV2.Tag.TagTitle);
                }
            }
        }
    }

    private void SetupRenewalComponent()
    {
        // With no policy status, the renewal block, the all-year-paid block and the continue
        // button all keep their current state.
        if (ViewModel.ILOESubscriptionDetailsV2.PolicyStatus != null)
        {
            _renewalLayout.SetVisible(true);
            _allYearPaidLayout.SetVisible(false, false);

            // Priority is matched case-insensitively here, so "high" and "HIGH" both select the
            // High styling. Medium, any other value or a blank priority fall through with no
            // background or icon change.
            if (!string.IsNullOrWhiteSpace(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.Priority))
            {
                if (StringsHelpers.EqualsCI(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.Priority, ILOEPolicyStatusPriority.High.ToString()))
                {
                    _renewalLayout?.SetBackgroundResource(Resource.Drawable.rounded_rect_foreground_bg);
                    _renewalIconImageView.SetImageResource(Resource.Drawable.ic_clock);
                    _renewalIconImageView.SetVisible(true);
                }
                else if(StringsHelpers.EqualsCI(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.Priority, ILOEPolicyStatusPriority.Low.ToString()))
                {
                    // Low priority replaces the renewal block with the all-year-paid block and
                    // reuses PolicyTitle as its text. The early return leaves the continue button
                    // in whatever state it already had.
                    _renewalLayout?.SetVisible(false, false);
                    _allYearPaidLayout.SetVisible(true);
                    _allYearPaidTextView.SetText(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.PolicyTitle);

                    // We don't show for Low priority the title, description and CTA
                    return;
                }
            }

            // Title and subtitle are each shown only with non-blank text, so for example a
            // whitespace-only description hides the subtitle.
            if (!string.IsNullOrWhiteSpace(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.PolicyTitle))
            {
                _renewalTitleTextView.SetText(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.PolicyTitle);
                _renewalTitleTextView.SetVisible(true);
            }
            else
            {
                _renewalTitleTextView.SetVisible(false, false);
            }

            if (!string.IsNullOrWhiteSpace(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.PolicyDescription))
            {
                _renewalSubTitleTextView.SetText(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.PolicyDescription);
                _renewalSubTitleTextView.SetVisible(true);
            }
            else
            {
                _renewalSubTitleTextView.SetVisible(false, false);
            }

            // When PolicyRenewalInfo is null the continue button is not touched. It stays hidden
            // from setup, or keeps the state an earlier update gave it.
            if (ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.PolicyRenewalInfo != null)
            {
                // The button appears only when the call to action is enabled and has non-blank
                // copy to show; High priority also switches it to the success style.
                if (ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.PolicyRenewalInfo.EnableCTA &&
                    !string.IsNullOrWhiteSpace(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.PolicyRenewalInfo.CTACopy))
                {
                    ContinueButton.SetText(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.PolicyRenewalInfo.CTACopy);
                    ContinueButton.SetVisible(true);

                    if(StringsHelpers.EqualsCI(ViewModel.ILOESubscriptionDetailsV2.PolicyStatus.Priority, ILOEPolicyStatusPriority.High.ToString()))
                    {
                        ContinueButton.SetButtonType(ButtonStyleType.Success);
                    }
                }
                else
                {
                    ContinueButton.SetVisible(false, false);
                }
            }
        }        
    }

    #endregion Private Methods
}
