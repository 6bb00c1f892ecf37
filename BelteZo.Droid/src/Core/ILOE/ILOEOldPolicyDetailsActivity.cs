/*
 * Shows the details of an older ILOE policy: holder data, payment option, expiry, an auto-payment
 * switch, an installments breakdown with its list, and a status banner. The screen reacts only to
 * view model property changes. PolicyDetails fills the header and chooses between the fully paid
 * section and the auto-payment section. InstallmentsBreakdown fills the counts, the list and the
 * banner, and IsAutoPaymentEnabled sets the switch. Toggling the switch sends the new value to the
 * view model's update command.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.ILOE;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Localization;
using SwitchCompat = AndroidX.AppCompat.Widget.SwitchCompat;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Core.ILOE.ILOEOld;
using AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Core.ILOE
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ILOEOldPolicyDetailsActivity : ActivityBase<ILOEOldPolicyDetailsViewModel>
    {
        private TextView _nameTextView;
        private TextView _mobileNumberTextView;
        private TextView _policyNumberTextView;
        private TextView _paymentOptionTextView;
        private TextView _expiryDateTextView;
        private TextView _allYearPaidTextView;
        private TextView _autoPaymentTitleTextView;
        private TextView _autoPaymentSubTitleTextView;
        private TextView _paidInstallmentsCountTextView;
        private TextView _remainingAmountTextView;
        private TextView _policyStatusTextView;
        private ImageView _policyStatusIcon;

        private SwitchCompat _autoPaymentSwitch;
        private LinearLayout _autoPaymentLayout;
        private LinearLayout _allYearPaidLayout;
        private LinearLayout _installmentsBreakdownLayout;
        private LinearLayout _policyStatusLayout;

        private AppCompatImageView _autoPaymentImageView;
        private RecyclerView _installmentsRecyclerView;

        /// <summary>
        /// Null until the first InstallmentsBreakdown change; it is created once and afterwards
        /// only given new data.
        /// </summary>
        private ILOEOldPolicyInstallmentsAdapter _installmentsAdapter;

        protected override int LayoutId => Resource.Layout.activity_ilo_e_old_policy_details;
        protected override int NavigationColorResourceId => Resource.Color.primaryColor;
        protected override int StatusBarColorResourceId => Resource.Color.primaryColor;

        protected override void FindControls()
        {
            base.FindControls();

            _nameTextView = FindViewById<TextView>(Resource.Id.nameTextView);
            _mobileNumberTextView = FindViewById<TextView>(Resource.Id.mobileNumberTextView);
            _policyNumberTextView = FindViewById<TextView>(Resource.Id.policyNumberTextView);
            _paymentOptionTextView = FindViewById<TextView>(Resource.Id.paymentOptionTextView);
            _expiryDateTextView = FindViewById<TextView>(Resource.Id.expiryDateTextView);
            _allYearPaidTextView = FindViewById<TextView>(Resource.Id.allYearPaidTextView);
            _autoPaymentTitleTextView = FindViewById<TextView>(Resource.Id.autoPaymentTitleTextView);
            _autoPaymentSubTitleTextView = FindViewById<TextView>(Resource.Id.autoPaymentSubTitleTextView);
            _autoPaymentLayout = FindViewById<LinearLayout>(Resource.Id.autoPaymentLayout);
            _allYearPaidLayout = FindViewById<LinearLayout>(Resource.Id.allYearPaidLayout);
            _autoPaymentImageView = FindViewById<AppCompatImageView>(Resource.Id.autoPaymentImageView);
            _installmentsRecyclerView = FindViewById<RecyclerView>(Resource.Id.installmentsRecyclerView);
            _installmentsBreakdownLayout = FindViewById<LinearLayout>(Resource.Id.installmentsBreakdownLayout);
            _paidInstallmentsCountTextView = FindViewById<TextView>(Resource.Id.paidInstallmentsCountTextView);
            _remainingAmountTextView = FindViewById<TextView>(Resource.Id.remainingAmountTextView);
            _autoPaymentSwitch = FindViewById<SwitchCompat>(Resource.Id.autoPaymentSwitch);
            _policyStatusLayout = FindViewById<LinearLayout>(Resource.Id.policyStatusLayout);
            _policyStatusIcon = FindViewById<ImageView>(Resource.Id.policyStatusIcon);
            _policyStatusTextView = FindViewById<TextView>(Resource.Id.policyStatusTextView);
        }

        /// <summary>
        /// Installs the list's layout manager before any adapter exists, sets the fixed
        /// auto-payment texts, and hides the status banner until a breakdown shows it.
        /// </summary>
        protected override void SetupControls()
        {
            base.SetupControls();

            SetupInstallmentsRecyclerView();

            _autoPaymentTitleTextView?.SetText(LocalizationHelpers.GetString("ILOE_PolicyDetails_AutoPaymentTitle"));
            _autoPaymentSubTitleTextView?.SetText(LocalizationHelpers.GetString("ILOE_PolicyDetails_AutoPaymentSubTitle"));

            UIHelpers.SetVisible(_policyStatusLayout, false);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // After the base handling, any other property name is ignored.
            switch (propertyName)
            {
                case nameof(ViewModel.PolicyDetails):
                    UpdatePolicyDetails();
                    break;
                // The breakdown drives the counts, the list and the banner, so all of them refresh
                // together.
                case nameof(ViewModel.InstallmentsBreakdown):
                    UpdateInstallmentDetails();
                    UpdateInstallmentStatusBanner();
                    break;
                case nameof(ViewModel.IsAutoPaymentEnabled):
                    UpdateAutoPaymentStatus();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The switch may be absent from the layout, so subscribing is guarded, and
            // UnsubscribeFromViewEvents uses the same guard.
            if (_autoPaymentSwitch != null)
            {
                _autoPaymentSwitch.CheckedChange += AutoPaymentSwitchCheckedChange;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_autoPaymentSwitch != null)
            {
                _autoPaymentSwitch.CheckedChange -= AutoPaymentSwitchCheckedChange;
            }

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Passes the switch's new checked value to UpdateAutoPaymentAsyncCommand without awaiting
        /// it; failures go to the view model's ErrorHandler.
        /// </summary>
        private void AutoPaymentSwitchCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs eventArgs)
        {
            if (eventArgs == null)
            {
                return;
            }

            ViewModel?.UpdateAutoPaymentAsyncCommand?.ExecuteAsync(eventArgs.IsChecked)?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Returns early while PolicyDetails is null; a null expiry date sets null text.
        /// </summary>
        private void UpdatePolicyDetails()
        {
            if (ViewModel?.PolicyDetails == null)
            {
                return;
            }

            _nameTextView?.SetText(ViewModel?.PolicyDetails?.Name);
            _policyNumberTextView?.SetText(ViewModel?.PolicyDetails?.PolicyNumber);
            _mobileNumberTextView?.SetText(ViewModel?.PolicyDetails?.MobileNumber);
            _paymentOptionTextView?.SetText(ViewModel?.PolicyDetails?.PaymentOption);
            _expiryDateTextView?.SetText(ViewModel?.PolicyDetails?.ExpiryDate?.ToShortDateString());

            // The all-year-paid section and the auto-payment section never show together, so a
            // fully paid policy hides the auto-payment switch.
            var isFullyPaid = ViewModel.PolicyDetails.IsFullyPaid;
            UIHelpers.SetVisible(_allYearPaidLayout, isFullyPaid);
            UIHelpers.SetVisible(_autoPaymentLayout, !isFullyPaid);
        }

        private void UpdateInstallmentDetails()
        {
            if (ViewModel == null || ViewModel.InstallmentsBreakdown == null)
            {
                return;
            }

            // The paid count and the total count are the first and second format arguments, for
            // example 3 and 12 when three of twelve installments are paid.
            _paidInstallmentsCountTextView.SetText(string.Format(LocalizationHelpers.GetString("ILOE_PolicyDetails_PaidInstallmentsCount"), ViewModel?.InstallmentsBreakdown?.PaidInstallmentsCount, ViewModel?.InstallmentsBreakdown?.TotalInstallmentsCount));
            // Only the numeric remaining amount is passed, without its currency.
            _remainingAmountTextView.SetText(string.Format(LocalizationHelpers.GetString("ILOE_PolicyDetails_RemainingAmount"), ViewModel?.InstallmentsBreakdown?.RemainingAmount?.Amount));

            // Once shown, the breakdown section stays visible, because nothing here hides it
            // again.
            UIHelpers.SetVisible(_installmentsBreakdownLayout, true);

            UpdateInstallmentsRecyclerView();
        }

        private void UpdateAutoPaymentStatus()
        {
            if (_autoPaymentSwitch == null || ViewModel == null)
            {
                return;
            }

            // While the handler is subscribed, assigning Checked raises CheckedChange if the state
            // changes, which sends the value through UpdateAutoPaymentAsyncCommand.
            _autoPaymentSwitch.Checked = ViewModel.IsAutoPaymentEnabled;
        }

        private void SetupInstallmentsRecyclerView()
        {
            if (_installmentsRecyclerView == null)
            {
                return;
            }

            var layoutManager = new LinearLayoutManager(this);
            _installmentsRecyclerView.SetLayoutManager(layoutManager);
        }

        private void UpdateInstallmentsRecyclerView()
        {
            if (_installmentsRecyclerView == null)
            {
                return;
            }

            // The first call creates and attaches the adapter, and later calls reuse it.
            if (_installmentsAdapter == null)
            {
                _installmentsAdapter = new ILOEOldPolicyInstallmentsAdapter();
                _installmentsRecyclerView.SetAdapter(_installmentsAdapter);
            }

            // A null installments list makes the adapter show no rows.
            _installmentsAdapter.SetData(ViewModel?.InstallmentsBreakdown?.Installments);
        }

        /// <summary>
        /// Overdue shows a red warning banner and Upcoming a blue info banner. For any other status
        /// the banner is left as it was: hidden, unless an earlier breakdown showed it.
        /// </summary>
        private void UpdateInstallmentStatusBanner()
        {
            if (ViewModel == null || ViewModel.InstallmentsBreakdown == null || _policyStatusLayout == null)
            {
                return;
            }

            var status = ViewModel.InstallmentsBreakdown.OverallStatus;

            if (status.EqualsCI("Overdue"))
            {
                _policyStatusLayout.SetVisible(true);
                _policyStatusIcon?.SetImageDrawable(GetDrawable(Resource.Drawable.ic_warning_red));
                _policyStatusTextView?.SetText(string.Format(LocalizationHelpers.GetString("ILOE_PolicyDetails_OverduePayment")));
                _policyStatusLayout.SetBackgroundResource(Resource.Drawable.bg_mandatory_reason_layout);
            }
            else if (status.EqualsCI("Upcoming"))
            {
                _policyStatusLayout.SetVisible(true);
                _policyStatusIcon?.SetImageDrawable(GetDrawable(Resource.Drawable.ic_info_blue));
                _policyStatusTextView?.SetText(string.Format(LocalizationHelpers.GetString("ILOE_PolicyDetails_UpcomingPayment")));
                _policyStatusLayout.SetBackgroundResource(Resource.Drawable.bg_instructions_container_layout);
            }
        }
    }
}
