using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    /// <summary>
    /// Screen shown once a new beneficiary goes for checking or a transfer is sent. It tells what
    /// happens next, lists the transfer details when there are any, shows a delay notice, and for
    /// cash pickup opens the pickup locations.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferInfoActivity : ActivityBase<MoneyTransferInfoViewModel>
    {
        private TextView _infoMessageTextView;
        private TextView _cashPickupDetailsTextView;
        private ButtonWithSpinner _cashPickupLocationsButton;
        private RecyclerView _transferDetailsRecyclerView;
        private LinearLayout _delayLayout;
        private TextView _delayTitleTextView;
        private TextView _delaySubtitleTextView;

        protected override int LayoutId => Resource.Layout.Core_MoneyTransfer_InfoScreen;

        protected override int GetToolbarLayoutId() => Resource.Layout.toolbar_free;

        public MoneyTransferInfoActivity()
        {
        }

        public MoneyTransferInfoActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _infoMessageTextView = FindViewById<TextView>(Resource.Id.CongratulationsTextView);
            _cashPickupDetailsTextView = FindViewById<TextView>(Resource.Id.CashPickupDetailsTextView);
            _cashPickupLocationsButton = FindViewById<ButtonWithSpinner>(Resource.Id.CashPickupLocationsButton);
            _transferDetailsRecyclerView = FindViewById<RecyclerView>(Resource.Id.TransferDetailsRecyclerView);
            _delayLayout = FindViewById<LinearLayout>(Resource.Id.InfoLayout);
            _delayTitleTextView = FindViewById<TextView>(Resource.Id.InfoTextView);
            _delaySubtitleTextView = FindViewById<TextView>(Resource.Id.DescriptionTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _transferDetailsRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));
            _cashPickupLocationsButton?.SetText(LocalizationHelpers.GetString("Check_Branch_Location_For_Cash"));

            UpdateInfoMessage();
            UpdateTransferMethodViews();
            UpdateDelayNotice();
            SetContinueButtonText();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(MoneyTransferInfoViewModel.TransferStatus):
                    UpdateInfoMessage();
                    break;
                // The transfer details are read before the method is set, so the method change
                // also redraws them.
                case nameof(MoneyTransferInfoViewModel.TransferMethod):
                case nameof(MoneyTransferInfoViewModel.CashPickupProvider):
                    UpdateTransferMethodViews();
                    break;
                case nameof(MoneyTransferInfoViewModel.IsMoneyTransferDelayed):
                    UpdateDelayNotice();
                    break;
                case nameof(MoneyTransferInfoViewModel.SpinAndGoldRetentionExperimentGroup):
                    SetContinueButtonText();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _cashPickupLocationsButton.BindClick(OnCashPickupLocationsButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            _cashPickupLocationsButton.UnbindClick(OnCashPickupLocationsButtonClick);
        }

        private void OnCashPickupLocationsButtonClick(object sender, EventArgs e)
        {
            ViewModel?.NavigateToPickUpLocationsAsyncCommand?.ExecuteAsync();
        }

        /// <summary>
        /// A beneficiary check and a cash pickup each have their own message. A transfer sent from
        /// one of the two profile-status flows says why it may wait, and any other transfer that is
        /// not yet successful says it is pending; a successful transfer shows no message.
        /// </summary>
        private void UpdateInfoMessage()
        {
            string messageKey = null;

            if (NavigationServiceParameters.MoneyTransfer.InfoType == MoneyTransferInfoTypes.BenificiaryCheck)
            {
                messageKey = "AddBeneficiary_Info";
            }
            else if (NavigationServiceParameters.MoneyTransfer.InfoType == MoneyTransferInfoTypes.CashPickup)
            {
                messageKey = "CashPickup_Info";
            }
            else if (NavigationServiceParameters.WizardFlow == WizardFlow.UpdateEmiratesIdDuringMTWithRmtStatusMissing)
            {
                messageKey = "Transfer_Info_When_Rmt_Missing_Pending";
            }
            else if (NavigationServiceParameters.WizardFlow == WizardFlow.RMTProfileStatusPendingLessThan3Days)
            {
                messageKey = "Transfer_Info_When_RMT_Profile_Status_Pending";
            }
            else if (!StringsHelpers.EqualsCI(ViewModel?.TransferStatus, "SUCCESSFUL"))
            {
                messageKey = "Transfer_Info_When_Transaction_Pending";
            }

            _infoMessageTextView.SetVisible(messageKey != null);
            _infoMessageTextView.SetText(messageKey != null ? LocalizationHelpers.GetString(messageKey) : string.Empty);
        }

        /// <summary>
        /// The provider shows for cash pickup and wallet transfers, the locations button only for
        /// cash pickup, and the details list only when the view model has details.
        /// </summary>
        private void UpdateTransferMethodViews()
        {
            var provider = ViewModel?.CashPickupProvider;
            _cashPickupDetailsTextView.SetVisible(!string.IsNullOrWhiteSpace(provider));
            _cashPickupDetailsTextView.SetText(provider);

            _cashPickupLocationsButton.SetVisible(StringsHelpers.EqualsCI(ViewModel?.TransferMethod, "CASHPICKUP"));

            var transferDetails = ViewModel?.TransferDetails;
            var hasTransferDetails = transferDetails?.Count > 0;
            _transferDetailsRecyclerView.SetVisible(hasTransferDetails);
            if (hasTransferDetails && _transferDetailsRecyclerView != null)
            {
                var adapter = new MoneyTransferDetailsAdapter(this, Resource.Layout.moneytransferdetails_listitem);
                adapter.SetData(transferDetails);
                _transferDetailsRecyclerView.SetAdapter(adapter);
            }
        }

        private void UpdateDelayNotice()
        {
            var isDelayed = ViewModel?.IsMoneyTransferDelayed == true;
            _delayLayout.SetVisible(isDelayed);
            if (!isDelayed)
            {
                return;
            }

            _delayTitleTextView.SetText(ViewModel.DownTimeDelayMessageTitle);
            _delaySubtitleTextView.SetText(ViewModel.DownTimeDelayMessageSubTitle);
        }

        /// <summary>
        /// Group "A" leads to the spin wheel and "B" to the gold ticket, matched without regard to
        /// case; any other group gets the default text.
        /// </summary>
        private void SetContinueButtonText()
        {
            var expGroup = ViewModel?.SpinAndGoldRetentionExperimentGroup;
            if (StringsHelpers.EqualsCI(expGroup, "A"))
            {
                ContinueButton.SetText(LocalizationHelpers.GetString("MT_SpinTheWheel"));
                return;
            }
            if (StringsHelpers.EqualsCI(expGroup, "B"))
            {
                ContinueButton.SetText(LocalizationHelpers.GetString("MT_GetGoldTicket"));
                return;
            }
            ContinueButton.SetText(LocalizationHelpers.GetString("CTA_OkGotIt"));
        }
    }
}
