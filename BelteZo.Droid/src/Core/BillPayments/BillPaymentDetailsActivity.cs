/*
 * Shows the details of one bill payment: a list of payment rows, a list of biller rows, a status
 * badge and a failure-reason panel. The two lists are filled only when the view model raises a
 * PaymentDetails or BillerDetails change, and each change builds a new layout manager and adapter.
 * The badge is drawn both in UpdateBindings and on every Status change. SetupStatusViews first
 * resets the default style and hides the reason panel, so each call repaints the badge from the
 * current Status alone.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using static BelteZo.Models.NavigationServiceParameters;

namespace BelteZo.Droid.Core.BillPayments
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BillPaymentDetailsActivity : ActivityBase<PaymentDetailViewModel>
    {
        #region Public Properties

        protected override int StatusBarColorResourceId => Resource.Color.color_7f06009e;
        protected override int LayoutId => Resource.Layout.Core_BillPayments_BillStatusDetails;
        protected override string MainMenuItem => "/billpayments";

        #endregion

        #region Private Variables

        private TextView _paymentTextView;
        private TextView _billerinformationTextView;
        private TextView _transferStatusTextView;
        private RecyclerView _paymentDetailsRecyclerView;
        private RecyclerView _billerinforamtionDetailsRecyclerView;
        private LinearLayout _failureReasonLinearLayout;
        private TextView _failureReasonTextView;

        #endregion

        #region Constructors

        public BillPaymentDetailsActivity()
        {

        }

        #endregion

        #region Overrides

        protected override void FindControls()
        {
            base.FindControls();

            // If the layout lacks an id, the field stays null. Later code checks for null or uses
            // ?. on the direct Android calls.
            _paymentTextView = FindViewById<TextView>(Resource.Id.PaymentTextView);
            _billerinformationTextView = FindViewById<TextView>(Resource.Id.BillerInformationTextView);
            _transferStatusTextView = FindViewById<TextView>(Resource.Id.StatusTextView);
            _paymentDetailsRecyclerView = FindViewById<RecyclerView>(Resource.Id.PaymentDetailsRecyclerView);
            _billerinforamtionDetailsRecyclerView = FindViewById<RecyclerView>(Resource.Id.BillerDetailsRecyclerView);
            _failureReasonLinearLayout = FindViewById<LinearLayout>(Resource.Id.FailureReasonLinearLayout);
            _failureReasonTextView = FindViewById<TextView>(Resource.Id.FailureReasonTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The headings are localized once here and are not read again on view model changes.
            UIHelpers.SetText(_paymentTextView, LocalizationHelpers.GetString("BillPayments_Details_Payment"));
            UIHelpers.SetText(_billerinformationTextView, LocalizationHelpers.GetString("BillPayments_Details_BillerInformation"));
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // Only the badge is refreshed here. The two lists stay empty until their own property
            // notifications arrive.
            SetupStatusViews();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.PaymentDetails):

                    // Each notification replaces the whole adapter rather than updating the
                    // existing one.
                    SetupPaymentDetailsRecyclerView();
                    break;

                case nameof(ViewModel.BillerDetails):

                    SetupBillerDetailsRecyclerView();
                    break;

                case nameof(ViewModel.Status):

                    SetupStatusViews();
                    break;

                case nameof(ViewModel.Reason):

                    // A null or blank reason leaves the earlier text in place. Whether the panel
                    // is visible is decided by SetupStatusViews from Status, not from Reason.
                    if (!string.IsNullOrWhiteSpace(ViewModel.Reason))
                    {
                        UIHelpers.SetText(_failureReasonTextView, ViewModel.Reason);
                    }
                    break;
            }
        }

        private void SetupBillerDetailsRecyclerView()
        {
            if (_billerinforamtionDetailsRecyclerView == null) return;

            // A fresh layout manager is set on every rebuild.
            _billerinforamtionDetailsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));

            // Biller rows use the beneficiary detail cell layout. Payment rows use the keep-value
            // detail cell with the same adapter class.
            var adapter = new BillPaymentDetailsAdapter(this, Resource.Layout.Cell_MoneyTransferBeneficiaryDetail);
            adapter.SetData(ViewModel?.BillerDetails);
            _billerinforamtionDetailsRecyclerView.SetAdapter(adapter);
        }

        private void SetupPaymentDetailsRecyclerView()
        {
            if (_paymentDetailsRecyclerView == null) return;

            _paymentDetailsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));

            var adapter = new BillPaymentDetailsAdapter(this, Resource.Layout.Cell_MoneyTransferDetail_KeepValue);
            // With no view model, null data is handed to the adapter.
            adapter.SetData(ViewModel?.PaymentDetails);
            _paymentDetailsRecyclerView.SetAdapter(adapter);
        }

        private void SetupStatusViews()
        {
            // The yellow default style and the hidden panel are applied before the view model
            // check, so they also cover the case with no view model.
            _transferStatusTextView?.SetBackgroundResource(Resource.Drawable.moneytransfer_status_yellow_background);
            _transferStatusTextView?.SetTextColor(ResourceHelpers.GetColor(this, Resource.Color.color_7f0602b6));

            UIHelpers.SetVisible(_failureReasonLinearLayout, false);

            // Without a view model, the badge keeps the default style and gets no text.
            if (ViewModel == null) return;

            UIHelpers.SetText(_transferStatusTextView, ViewModel.Status.ToTitleCase());

            // Only two status strings change the default. "SUCCESSFUL" gives the green background
            // and "FAILED" gives the red one, both with the same text color resource. Any other
            // string keeps the yellow badge.
            if (ViewModel.Status.EqualsCI("SUCCESSFUL"))
            {
                _transferStatusTextView?.SetBackgroundResource(Resource.Drawable.recharge_history_status_green_background);
                _transferStatusTextView?.SetTextColor(ResourceHelpers.GetColor(this, Resource.Color.color_7f0602b9));
            }

            if (ViewModel.Status.EqualsCI("FAILED"))
            {
                _transferStatusTextView?.SetBackgroundResource(Resource.Drawable.recharge_history_status_red_background);
                _transferStatusTextView?.SetTextColor(ResourceHelpers.GetColor(this, Resource.Color.color_7f0602b9));

                // This is the only place the failure-reason panel becomes visible, so a status
                // change away from "FAILED" hides it again on the next call.
                UIHelpers.SetVisible(_failureReasonLinearLayout, true);
            }
        }

        #endregion
    }
}
