/*
 * Shows the status screen for one mobile recharge: a coloured status badge, lists of recharge and
 * beneficiary details, and a numbered list of redemption tips. FindControls looks up the views and
 * SetupControls gives them fixed localized titles. UpdateBindings and the view model's change
 * notifications then fill the views. Each refresh builds a new adapter instead of updating the old
 * one. The beneficiary section also depends on IsLocalCallingCardRecharge, and the tips title
 * depends on it as well.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.MobileRecharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using static BelteZo.Droid.Resource.Id;
using static BelteZo.Droid.Resource.Color;
using static BelteZo.Droid.Resource.Layout;

namespace BelteZo.Droid.Core.Recharge
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MobileRechargeDetailsActivity : ActivityBase<MobileRechargeStatusViewModel>
    {
        protected override string MainMenuItem { get => "/mobilerecharge"; }

        TextView _statusTextView;
        TextView _rechargeTextView;
        TextView _beneficiaryTextView;
        TextView _redemptionInfoTitleTextView;
        NestedRecyclerView _rechargeDetails;
        NestedRecyclerView _beneficiaryDetails;
        NestedRecyclerView _redemptionTipsRecyclerView;
        /// <summary>
        /// Held in a field so the spacing decoration is added only once, however many times the
        /// tips change.
        /// </summary>
        OffsetDecorator _offsetDecorator;

        public MobileRechargeDetailsActivity()
        {
        }

        public MobileRechargeDetailsActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #region ActivityBase

        protected override int LayoutId => Resource.Layout.activity_mobilerecharge_details;

        protected override int StatusBarColorResourceId => Resource.Color.white;

        /// <summary>
        /// Tips are not drawn here; they appear only when the view model reports a Tips change.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // The order matters: the recharge step sets beneficiary visibility from the card type
            // alone. The beneficiary step that follows also requires at least one entry, so its
            // stricter result is what stays on screen.
            SetupRechargeDetailsRecyclerView();
            SetupBeneficiaryDetailsRecyclerView();
            UpdateTransactionStatus();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Property names not listed here get only the base handling.
            switch (propertyName)
            {
                case nameof(ViewModel.RechargeDetails):
                    SetupRechargeDetailsRecyclerView();
                    break;

                case nameof(ViewModel.BeneficiaryDetails):
                    SetupBeneficiaryDetailsRecyclerView();
                    break;

                case nameof(ViewModel.TransactionStatus):
                    UpdateTransactionStatus();
                    break;

                case nameof(ViewModel.Tips):
                    UpdateTips();
                    break;
            }
        }

        protected override void FindControls()
        {
            base.FindControls();

            _statusTextView = FindViewById<TextView>(Resource.Id.statusTextView);
            _rechargeTextView = FindViewById<TextView>(Resource.Id.rechargeTextView);
            _beneficiaryTextView = FindViewById<TextView>(Resource.Id.beneficiaryTextView);
            _rechargeDetails = FindViewById<NestedRecyclerView>(Resource.Id.rechargeDetails);
            _beneficiaryDetails = FindViewById<NestedRecyclerView>(Resource.Id.beneficiaryDetails);
            _redemptionInfoTitleTextView = FindViewById<TextView>(Resource.Id.redemptionInfoTitleTextView);
            _redemptionTipsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.redemptionTipsRecyclerView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            UIHelpers.SetText(_rechargeTextView, LocalizationHelpers.GetString("MobileRecharge_Details_RechargeTitle"));
            UIHelpers.SetText(_beneficiaryTextView, LocalizationHelpers.GetString("MobileRecharge_Details_BeneficiaryTitle"));
            UIHelpers.SetText(_redemptionInfoTitleTextView, LocalizationHelpers.GetString("LocalCallingCard_Status_Redemption_Title"));
            // The badge starts hidden and is shown by UpdateTransactionStatus only once a
            // non-blank status arrives.
            UIHelpers.SetVisible(_statusTextView, false, true);
        }

        #endregion

        void SetupRechargeDetailsRecyclerView()
        {
            SetupStatusDetails(_rechargeDetails, ViewModel?.RechargeDetails);
            // Comparing with false makes a null view model hide the section: a null ViewModel
            // gives null, which is not equal to false.
            UIHelpers.SetVisible(_beneficiaryDetails, ViewModel?.IsLocalCallingCardRecharge == false);
            UIHelpers.SetVisible(_beneficiaryTextView, ViewModel?.IsLocalCallingCardRecharge == false);
        }

        void SetupBeneficiaryDetailsRecyclerView()
        {
            if (ViewModel is null)
            {
                return;
            }

            // For example, a recharge that is not a local calling card but has no beneficiary
            // entries hides both the title and the list.
            UIHelpers.SetVisible(_beneficiaryTextView, ViewModel.BeneficiaryDetails.Any() && !ViewModel.IsLocalCallingCardRecharge);
            UIHelpers.SetVisible(_beneficiaryDetails, ViewModel.BeneficiaryDetails.Any() && !ViewModel.IsLocalCallingCardRecharge);
            // Beneficiary values are drawn left-aligned, unlike the recharge details, which use
            // the default.
            SetupStatusDetails(_beneficiaryDetails, ViewModel?.BeneficiaryDetails, true);
        }

        void SetupStatusDetails(NestedRecyclerView recyclerview, Dictionary<string, string> details, bool alignTextOnTheLeft = false)
        {
            if (recyclerview is null)
            {
                return;
            }

            // A new adapter is created on every call and replaces the previous one on the view.
            var adapter = new MobileRechargeStatusAdapter(this, alignTextOnTheLeft);

            adapter.SetData(details);
            recyclerview.SetAdapter(adapter);
            // The layout manager is also replaced on every call, together with the adapter.
            recyclerview.SetLayoutManager(new LinearLayoutManager(this));
        }

        void UpdateTransactionStatus()
        {
            if (_statusTextView is null)
            {
                return;
            }

            // A missing status becomes an empty string, so the badge is hidden and none of the
            // comparisons below matches.
            var status = ViewModel?.TransactionStatus ?? string.Empty;
            UIHelpers.SetText(_statusTextView, status);
            UIHelpers.SetVisible(_statusTextView, !string.IsNullOrWhiteSpace(status));

            // Any other status text leaves the badge with whatever background it last had.
            if (status.EqualsCI("Successful"))
            {
                _statusTextView.SetBackgroundResource(Resource.Drawable.status_rounded_green);
            }
            else if (status.EqualsCI("Pending"))
            {
                _statusTextView.SetBackgroundResource(Resource.Drawable.status_rounded_orange);
            }
            else if (status.EqualsCI("Failed"))
            {
                _statusTextView.SetBackgroundResource(Resource.Drawable.status_rounded_red);
            }
        }

        void UpdateTips()
        {
            if (_redemptionTipsRecyclerView is null)
            {
                return;
            }

            var linearLayoutManager = new LinearLayoutManager(this);
            _redemptionTipsRecyclerView?.SetLayoutManager(linearLayoutManager);

            // The check keeps the 10-unit offset from being added again, which would add the
            // spacing again on each refresh.
            if (_offsetDecorator is null)
            {
                _offsetDecorator = new OffsetDecorator(this, 10);
                _redemptionTipsRecyclerView?.AddItemDecoration(_offsetDecorator);
            }

            // The adapter gets the tips, the activation phone number and the call command. With a
            // null view model it gets null for each of them.
            var adapter = new NumberedInstructionTipsAdapter(this, ViewModel?.Tips, true, ViewModel?.ActivationPhoneNumber, ViewModel?.CallToRechargeCommandAsync);
            _redemptionTipsRecyclerView?.SetAdapter(adapter);

            // The redemption title shows only for a local calling card recharge that has at least
            // one tip.
            UIHelpers.SetVisible(_redemptionInfoTitleTextView, ViewModel.IsLocalCallingCardRecharge && ViewModel.Tips.Any());
        }
    }
}
