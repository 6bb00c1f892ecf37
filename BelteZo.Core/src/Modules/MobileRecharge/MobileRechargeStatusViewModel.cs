/*
 * Shows the status and details of one mobile recharge transaction, fetched by the "TransactionId"
 * navigation parameter when the screen starts. StartAsync first decides whether the transaction is
 * a local calling card purchase, then fills localized label-to-value dictionaries for beneficiary
 * and recharge details, and for successful local calling cards adds activation tips. An analytics
 * event is logged whether loading succeeds or fails. Going back and the call command both set the
 * main recharge screen's top tab to History, and the call command then dials a number.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BelteZo.Core.Modules.MobileRecharge
{
    public class MobileRechargeStatusViewModel : ViewModelBase
    {
        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly IPlatformService _platformService;

        /// <summary>
        /// Holds the title-cased status, so later checks compare it case-insensitively.
        /// </summary>
        private string _transactionStatus;
        private Dictionary<string, string> _rechargeDetails;
        private Dictionary<string, string> _beneficiaryDetails;
        private IList<InstructionTip> _tips;

        /// <summary>
        /// Stays null if the fetch throws, and both detail builders then return without building
        /// anything.
        /// </summary>
        private BelteZo.Models.Api.MobileRecharge _transaction;

        public string TransactionStatus
        {
            get => _transactionStatus;
            set => Set(ref _transactionStatus, value);
        }

        public Dictionary<string, string> RechargeDetails
        {
            get => _rechargeDetails;
            private set => Set(ref _rechargeDetails, value);
        }

        public Dictionary<string, string> BeneficiaryDetails
        {
            get => _beneficiaryDetails;
            private set => Set(ref _beneficiaryDetails, value);
        }

        /// <summary>
        /// Hides the base class member and is only assigned for successful local calling card
        /// transactions.
        /// </summary>
        public new IList<InstructionTip> Tips
        {
            get => _tips;
            set => Set(ref _tips, value);
        }

        /// <summary>
        /// Set to the same localized tip text for every transaction type.
        /// </summary>
        public string ActivationPhoneNumber { get; private set; }

        /// <summary>
        /// Stays false unless RechargeType is non-blank and equals "LocalCallingCards" ignoring
        /// case.
        /// </summary>
        public bool IsLocalCallingCardRecharge { get; private set; }

        public IAsyncCommand<string> CallToRechargeCommandAsync { get; }

        public override string NavigationKey => "MobileRechargeStatus";

        protected override string GetTitle() => LocalizationHelpers.GetString("MobileRecharge_Status");

        public MobileRechargeStatusViewModel(
            ITaskManagerFactory taskManagerFactory,
            IMobileRechargeService mobileRechargeService,
            IPlatformService platformService,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _platformService = platformService;

            CallToRechargeCommandAsync = Command<string>.Async(ExecuteCallToRechargeCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            string exceptionMessage = string.Empty;

            try
            {
                // The transaction id comes from the navigation parameters set by the screen that
                // opened this one.
                _transaction = await _mobileRechargeService.GetMobileRechargeDetailsAsync(NavigationService.GetParameter("TransactionId"), cancellationToken);

                TransactionStatus = _transaction?.Status.ToTitleCase();
                ActivationPhoneNumber = LocalizationHelpers.GetString("LocalCallingCard_Tip_1");

                // The blank check keeps the flag false for a missing type, so EqualsCI is never
                // called on an empty value.
                if (!string.IsNullOrWhiteSpace(_transaction?.RechargeType))
                {
                    IsLocalCallingCardRecharge = _transaction.RechargeType.EqualsCI("LocalCallingCards");
                }

                // Local calling card transactions get no beneficiary section, so
                // BeneficiaryDetails stays unset for them.
                if (!IsLocalCallingCardRecharge)
                {
                    GetBeneficiaryDetails();
                }

                // Must run after the flag is set, because it chooses the PIN label over the secret
                // code label from it.
                GetRechargeDetails();

                // Because of EqualsCI, a status of "SUCCESSFUL" or "successful" matches as well.
                if (IsLocalCallingCardRecharge && TransactionStatus.EqualsCI("Successful"))
                {
                    Tips = MobileRechargeHelpers.GetCallingCardActivationTips(IsLocalCallingCardRecharge);
                }
            }
            catch (Exception ex)
            {
                // Kept so the finally block can report the failure in the analytics event.
                exceptionMessage = ex.Message;
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // The finally block runs on success and on failure. Every value falls back to an
                // empty string, so all five keys are present even when the transaction never
                // loaded.
                var param = new Dictionary<string, string>
                    {
                        { "Operator", _transaction?.Operator ?? string.Empty },
                        { "Fee", _transaction?.FeeAmount?.Amount.ToString() ?? string.Empty },
                        { "Total Amount", _transaction?.TotalAmount?.Amount.ToString() ?? string.Empty },
                        { "Status", _transaction?.Status ?? string.Empty},
                        { "Error Message", exceptionMessage },
                    };

                EventTracker.Log("v2_recharge_status_screen_open", param);
            }
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Set before the base back navigation, so the main recharge screen opens on its
            // History tab.
            NavigationServiceParameters.MobileRecharge.SelectedTopTab = MobileRechargeMainTabs.History;
            return base.ExecuteGoBackCommandAsync();
        }

        private void GetRechargeDetails()
        {
            if (_transaction == null)
            {
                return;
            }

            // The backing field is written directly instead of through Set, and a single change
            // notification is raised once all rows are added.
            _rechargeDetails = new Dictionary<string, string>();

            // Date
            _rechargeDetails.SetValueForKey(LocalizationHelpers.GetString("MobileRecharge_Details_Date"), $"{_transaction.Date:dd MMMM yyyy}");

            // Amount
            var rechargeAmount = _transaction.RechargeAmount;
            // Each amount row joins amount and currency with a space, e.g. Amount 10 and Currency
            // "AED" give "10 AED". A missing amount gives a lone space.
            _rechargeDetails.SetValueForKey(LocalizationHelpers.GetString("MobileRecharge_Details_Amount"), $"{rechargeAmount?.Amount} {rechargeAmount?.Currency}");

            // Fee
            var feeAmount = _transaction.FeeAmount;
            _rechargeDetails.SetValueForKey(LocalizationHelpers.GetString("MobileRecharge_Details_Fee"), $"{feeAmount?.Amount} {feeAmount?.Currency}");

            // You will get
            var beneficiaryName = _transaction.BeneficiaryFullName;
            // For both calling card types the label reads "You" plus the localized "will get" text
            // instead of the beneficiary name. The key ends with a trailing space.
            if (_transaction.RechargeType.EqualsCI("CallingCards") || _transaction.RechargeType.EqualsCI("LocalCallingCards"))
            {
                beneficiaryName = LocalizationHelpers.GetString("MobileRecharge_Summary_You");
            }

            var receiveAmount = _transaction.ReceiveAmount;
            _rechargeDetails.SetValueForKey(
                $"{beneficiaryName.ToTitleCase()}{LocalizationHelpers.GetString("RechargeOrTransfer_Details_WillGet")} ",
                $"{receiveAmount?.Amount} {receiveAmount?.Currency}");

            //Total Amount
            var totalAmount = _transaction.TotalAmount;
            _rechargeDetails.SetValueForKey(
                LocalizationHelpers.GetString("MobileRecharge_Details_Total"),
                $"{totalAmount?.Amount} {totalAmount?.Currency}");

            // Secret Code
            if (_transaction.RechargeType.EqualsCI("CallingCards") || _transaction.RechargeType.EqualsCI("LocalCallingCards"))
            {
                // Both calling card types show a code row. Local calling cards label it as a PIN,
                // and plain calling cards label it as a secret code.
                var secretCodeKey = IsLocalCallingCardRecharge ? LocalizationHelpers.GetString("MobileRecharge_History_Pin")
                    : LocalizationHelpers.GetString("MobileRecharge_Details_SecretCode");

                _rechargeDetails.SetValueForKey(secretCodeKey, _transaction.SecretCode);
            }

            RaisePropertyChanged(nameof(RechargeDetails));
        }

        private void GetBeneficiaryDetails()
        {
            if (_transaction == null)
            {
                return;
            }

            _beneficiaryDetails = new Dictionary<string, string>();

            _beneficiaryDetails.SetValueForKey(
                LocalizationHelpers.GetString("MobileRecharge_Details_Name"),
                _transaction.BeneficiaryFullName.ToTitleCase());

            // Plain calling cards have no mobile number row. Local calling cards never reach this
            // method.
            if (!_transaction.RechargeType.EqualsCI("CallingCards"))
            {
                var mobileNumber = _transaction.MobileNumber.FormatUserPhoneNumberForDisplay();
                _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString("Transfer_Details_MobileNumber"), mobileNumber);
            }

            _beneficiaryDetails.SetValueForKey(
                LocalizationHelpers.GetString("MobileRecharge_Details_Operator"),
                _transaction.Operator.ToTitleCase());

            // The type is title-cased before mapping, but FormatRechargeType compares ignoring
            // case, so the mapping still matches.
            _beneficiaryDetails.SetValueForKey(
                LocalizationHelpers.GetString("MobileRecharge_Status_RechargeMethod"),
                FormatRechargeType(_transaction.RechargeType.ToTitleCase()));

            RaisePropertyChanged(nameof(BeneficiaryDetails));
        }

        /// <summary>
        /// Maps only "Local", "International" and "CallingCards" to localized names. Any other
        /// type, including "LocalCallingCards", gives an empty string.
        /// </summary>
        private string FormatRechargeType(string type)
        {
            var rechargeType = string.Empty;

            if (type.EqualsCI("Local"))
            {
                rechargeType = LocalizationHelpers.GetString("Local_Recharge");
            }
            else if (type.EqualsCI("International"))
            {
                rechargeType = LocalizationHelpers.GetString("International_Recharge");
            }
            else if (type.EqualsCI("CallingCards"))
            {
                rechargeType = LocalizationHelpers.GetString("Recharge_MethodType_CallingCards");
            }

            return rechargeType;
        }

        private async Task ExecuteCallToRechargeCommandAsync(string phoneNumber)
        {
            // Does nothing for local calling card transactions: no navigation and no dialing.
            if (IsLocalCallingCardRecharge)
            {
                return;
            }
            // Clears the recharge navigation state and selects the History tab, so the main
            // recharge screen starts fresh on History.
            NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);
            NavigationServiceParameters.MobileRecharge.SelectedTopTab = MobileRechargeMainTabs.History;

            // On Android, "MobileRechargeMain" is only stored as the resume target. On iOS the app
            // navigates there as the root before dialing. Other platforms do neither.
            if (Globals.DevicePlatform == DevicePlatform.Android)
            {
                NavigationServiceParameters.ResumeToNavigationKey = "MobileRechargeMain";
            }
            else if (Globals.DevicePlatform == DevicePlatform.iOS)
            {
                await NavigateToAsync("MobileRechargeMain", NavigationLink.Root);
            }

            // A blank or missing phone number falls back to the fixed number in this line.
            await _platformService.DialPhoneNumberAsync(string.IsNullOrWhiteSpace(phoneNumber) ? "+971 0000 00000" : phoneNumber);
        }
    }
}
