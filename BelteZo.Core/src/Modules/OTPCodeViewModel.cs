/*
 * Runs the one-time-code step that several flows share. StartAsync reads the phone number and
 * requests a code, which also starts a 30-second countdown. A resend is allowed only after the
 * countdown ends, and each resend sends a higher retry count. When six digits are entered,
 * NavigateNextAsync stores the code, verifies it unless checking is off, stops the countdown and
 * hands over to CompleteConfirmationAsync. That method switches on OTPReason to one private action
 * method. Each action reads what earlier screens left in navigation parameters or shared state,
 * calls its service and navigates. Any exception it throws ends in NavigateNextAsync's catch.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Api.EWA;
using BelteZo.Api.Api.SalaryAdvance;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.OTP;
using BelteZo.Core.Services.UserDeviceService;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.MoneyTransfer.BankSearch;
using Timer = System.Timers.Timer;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Core.Modules
{
    /// <summary>
    /// Wizard step that sends a one-time code to the "PhoneNumber" parameter for
    /// NavigationServiceParameters.OTPReason, checks the code typed (unless SkipOtpCheck or
    /// IgnoreOTP is set), keeps it as the "OtpCode" parameter and then carries out or continues
    /// what the reason confirms.
    /// </summary>
    public class OTPCodeViewModel : NumberWizardStepViewModelBase
    {
        /// <summary>
        /// The number of seconds the user must wait after each request before asking again; the
        /// countdown also starts from this value.
        /// </summary>
        private const int ResendCodeIntervalInSeconds = 30;

        private readonly IOtpService _otpService;
        private readonly IUsersService _usersService;
        private readonly IPlatformService _platformService;
        private readonly IUserDeviceService _userDeviceService;
        private readonly IBillPaymentsService _billPaymentsService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly IEWAService _ewaService;
        private readonly ISalaryAdvanceService _salaryAdvanceService;

        private Timer _resendCodeTimer;
        /// <summary>
        /// Reset to 0 on start and raised by one on each resend, so the first request sends 0 and
        /// the second resend sends 2.
        /// </summary>
        private int _retryCount;
        private string _phoneNumber;
        private int _resendCodeElapsed;
        private bool _canResendOtp;

        /// <summary>
        /// The entry takes six digits.
        /// </summary>
        protected override uint NumberLength => 6;

        public override string NavigationKey => "OtpCode";

        public string PhoneNumber
        {
            get => _phoneNumber;
            private set => Set(ref _phoneNumber, value);
        }

        /// <summary>
        /// Seconds left before a new code may be asked for.
        /// </summary>
        public int ResendCodeElapsed
        {
            get => _resendCodeElapsed;
            private set => Set(ref _resendCodeElapsed, value);
        }

        public bool CanResendOtp
        {
            get => _canResendOtp;
            private set => Set(ref _canResendOtp, value);
        }

        public IAsyncCommand ResendOtpCodeAsyncCommand { get; }
        public IAsyncCommand ChangePhoneNumberAsyncCommand { get; }

        public OTPCodeViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IOtpService otpService,
            IUsersService usersService,
            IPlatformService platformService,
            IUserDeviceService userDeviceService,
            IBillPaymentsService billPaymentsService,
            IMoneyTransferService moneyTransferService,
            IMobileRechargeService mobileRechargeService,
            IEWAService ewaService,
            ISalaryAdvanceService salaryAdvanceService) : base(taskManagerFactory, navigationService)
        {
            _otpService = otpService;
            _usersService = usersService;
            _platformService = platformService;
            _userDeviceService = userDeviceService;
            _billPaymentsService = billPaymentsService;
            _moneyTransferService = moneyTransferService;
            _mobileRechargeService = mobileRechargeService;
            _ewaService = ewaService;
            _salaryAdvanceService = salaryAdvanceService;

            ResendOtpCodeAsyncCommand = Command.Async(ExecuteResendOtpCodeCommandAsync);
            // Changing the number reuses the back command, which returns to the step where the
            // number was entered.
            ChangePhoneNumberAsyncCommand = Command.Async(ExecuteGoBackCommandAsync);
        }

        /// <summary>
        /// Checking is off when either flag is set. In that case no code is requested or verified,
        /// but the typed code is still stored and the action still runs.
        /// </summary>
        private static bool IsCodeChecked => !NavigationServiceParameters.SkipOtpCheck && !NavigationServiceParameters.IgnoreOTP;

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                // Sign-up shows its progress bar at 40 on this step.
                StepsProgress = 40;
            }

            // The number must be read before RequestOtpCodeAsync, which sends the code to it.
            PhoneNumber = NavigationService.GetParameter("PhoneNumber");
            _retryCount = 0;

            await RequestOtpCodeAsync(cancellationToken);
        }

        public override void Cleanup()
        {
            // Stops the countdown so that its timer does not keep ticking and updating this view
            // model after cleanup.
            StopResendCodeTimer();
            base.Cleanup();
        }

        protected override string GetStepWizardTitle() => LocalizationHelpers.GetString("EnterOtpSmsCode");

        protected override string GetTitle()
        {
            // Other flows, SignUp among them, get the default title, which is null.
            return NavigationServiceParameters.WizardFlow switch
            {
                "ChangePassword" => LocalizationHelpers.GetString("ChangePassword"),
                "AppUnblock" or "ForgotPassword" => LocalizationHelpers.GetString("ForgotPassword"),
                "ChangeMobileNumber" => LocalizationHelpers.GetString("UpdateMobileNumber"),

                _ => default
            };
        }

        protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            // The entry is checked again first; when CanContinue stays false, nothing is stored or
            // sent.
            SetCanContinue();

            if (!CanContinue)
            {
                return;
            }

            try
            {
                IncrementBusyCounter();

                // The code is kept as "OtpCode": later steps send it as the OTP verification
                // header.
                NavigationService.AddParameter(NavigationKey, Number);

                // Verification failures throw, which skips both stopping the countdown and the
                // action.
                if (IsCodeChecked)
                {
                    await _otpService.VerifyOTPCodeAsync(new VerifyOtpRequest
                    {
                        PhoneNumber = PhoneNumber,
                        Reason = NavigationServiceParameters.OTPReason,
                        OTP = Number
                    }, cancellationToken);
                }

                // The countdown stops only after the code is accepted. A wrong code leaves it
                // running, so the user can still resend when it ends.
                StopResendCodeTimer();

                await CompleteConfirmationAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                // The server's invalid-code message marks the field as wrong and keeps the user on
                // this step. Any other error goes to the shared error handler, including failures
                // of the action itself.
                if (StringsHelpers.EqualsCI(ex.Message, "PleaseEnterValidOtpCode"))
                {
                    IsNumberValid = false;
                    NumberFieldError = LocalizationHelpers.GetString("IncorrectOtpSmsCode");
                }
                else
                {
                    await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                }
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Carries out what the code confirms, by OTPReason, and moves to the step that follows
        /// it; an unknown reason stays on this step.
        /// </summary>
        private async Task CompleteConfirmationAsync(CancellationToken cancellationToken)
        {
            switch (NavigationServiceParameters.OTPReason)
            {
                case "SignUp":
                    // Calling the base method skips this class's override, which would store and
                    // verify the code again. The wizard reasons go through the base step
                    // navigation, and the others navigate directly.
                    await base.NavigateNextAsync("NewPassword", cancellationToken);
                    break;

                case "ForgotPassword":
                case "AutoUnblock":
                case "ChangePassword":
                    await base.NavigateNextAsync("CardNumberV2", cancellationToken);
                    break;

                case "ChangePhoneNumber":
                    // The number is changed only after the code sent to it has been confirmed.
                    await _usersService.UpdatePhoneNumberAsync(PhoneNumber, cancellationToken);
                    await NavigateToAsync("Congratulations", NavigationLink.Simple);
                    break;

                case "DeviceBinding":
                    await BindDeviceAsync(cancellationToken);
                    break;

                case "UnblockCard":
                    await _usersService.UnblockCardAsync(cancellationToken);
                    await NavigateToAsync("Dashboard", NavigationLink.Root);
                    break;

                case "BillPayment":
                    await AddBillerAsync(cancellationToken);
                    break;

                case "MoneyTransfer":
                case "MoneyTransferWallet":
                case "MoneyTransferBank":
                    await SendMoneyAsync(cancellationToken);
                    break;

                case "EarnedWageAccess":
                    await RequestEarnedWageAsync(cancellationToken);
                    break;

                case "SalaryAdvance":
                    await RequestSalaryAdvanceAsync(cancellationToken);
                    break;

                case "MobileRechargeBeneficiary":
                    await AddMobileRechargeBeneficiaryAsync(cancellationToken);
                    break;

                case "DirectTransferBeneficiary":
                    await AddDirectTransferBeneficiaryAsync(cancellationToken);
                    break;
            }
        }

        private async Task BindDeviceAsync(CancellationToken cancellationToken)
        {
            // A blank device id is only logged and is not saved; the user still goes on to the
            // dashboard.
            var deviceId = await _platformService.GetDeviceUniqueIdAsync();

            if (!string.IsNullOrWhiteSpace(deviceId))
            {
                await _userDeviceService.SaveUniqueDeviceId(deviceId, cancellationToken, IsTokenBasedAuthentication: true);
            }
            else
            {
                EventTracker?.Log("device_binding_empty_device_Id", null);
            }

            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            await LoginHelpers.NavigateToDashboardAsync(userProfile, cancellationToken);
        }

        /// <summary>
        /// Adds the biller entered on the biller detail (or new nol card) screen; the bills list
        /// then shows it.
        /// </summary>
        private async Task AddBillerAsync(CancellationToken cancellationToken)
        {
            var isNolFlow = NavigationServiceParameters.Nol.IsNewNolFlow;
            // The nol flow and the biller flow store their rows under different keys.
            var details = NavigationService.GetParameter<List<InputDetail>>(isNolFlow ? "EnterNewNolCardDetails" : "BillerDetail");
            var request = new AddBillerPostRequest { InputFields = new List<InputsFieldsRequest>() };

            if (isNolFlow)
            {
                // Every nol field carries the provider and category of the nol card.
                request.ProviderId = details[0].ProviderId;
                request.CategoryId = details[0].CategoryId;
                foreach (var detail in details)
                {
                    request.InputFields.Add(new InputsFieldsRequest { FieldId = detail.FieldId, FieldValue = detail.Value });
                }
            }
            else
            {
                // The review rows are nickname, country and biller, then the biller's fields.
                request.NickName = details[0].Value;
                // The third row's FieldId carries the biller's provider id. The category comes
                // from the category list, or is 0 when none was stored. For example, with six
                // rows, the rows at indexes 3, 4 and 5 are sent as input fields.
                request.ProviderId = details[2].FieldId;
                request.CategoryId = NavigationService.GetParameter<Category>("SelectedCategory")?.CategoryId ?? 0;
                for (int i = 3; i < details.Count; i++)
                {
                    request.InputFields.Add(new InputsFieldsRequest { FieldId = details[i].FieldId, FieldValue = details[i].Value });
                }
            }

            await _billPaymentsService.PostBillerAsync(request, cancellationToken);

            // After the biller is saved, the flow returns to the nol recharge main screen or the
            // bills main screen.
            await NavigateToAsync(isNolFlow ? "NolRechargeMain" : "BillPaymentsMain", NavigationLink.Root);
        }

        /// <summary>
        /// Sends the transfer confirmed on the summary screen; the info screen shows its status.
        /// </summary>
        private async Task SendMoneyAsync(CancellationToken cancellationToken)
        {
            var beneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>(NavigationServiceParameters.MoneyTransfer.SelectedBeneficiary);
            var request = new MoneyTransferPostRequest
            {
                BeneficiaryId = beneficiary?.Id,
                SendAmount = NavigationService.GetParameter<TransactionAmount>(NavigationServiceParameters.MoneyTransfer.SendAmount),
                ReferralCode = NavigationService.GetParameter(NavigationServiceParameters.MoneyTransfer.ReferralCode),
                Rate = NavigationServiceParameters.MoneyTransfer.Rate
            };

            var result = await _moneyTransferService.SendMoneyAsync(request, cancellationToken);

            // A null result or a "FAILED" status, in any case, is turned into an exception;
            // NavigateNextAsync passes it to the error handler, so the info screen is not opened.
            if (result == null || StringsHelpers.EqualsCI(result.Status, "FAILED"))
            {
                throw new Exception("FAILED");
            }

            // The status, the summary and the full response are stored so the info screen can show
            // them.
            NavigationService.AddParameter("Status", result.Status);
            NavigationService.AddParameter(NavigationServiceParameters.MoneyTransfer.FinalSummaryTransferDetails, result.TransferSummary);
            NavigationServiceParameters.MoneyTransfer.MoneyTransferResponse = result;

            await NavigateToAsync("MoneyTransferInfo", NavigationLink.Simple);
        }

        private async Task RequestEarnedWageAsync(CancellationToken cancellationToken)
        {
            // Without a cached profile, null ids are sent.
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            await _ewaService.PostEWARequestAsync(
                userProfile?.CitizenId,
                userProfile?.CorporateId,
                NavigationServiceParameters.EWA.MaxLoanAmount,
                NavigationServiceParameters.EWA.Amount,
                NavigationServiceParameters.EWA.Fee,
                cancellationToken);

            await NavigateToAsync("EWACongratulations", NavigationLink.Simple);
        }

        private async Task RequestSalaryAdvanceAsync(CancellationToken cancellationToken)
        {
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            // long.Parse throws when the cached corporate id is null or not a number; that
            // exception also ends in NavigateNextAsync's catch.
            var response = await _salaryAdvanceService.PostSalaryAdvanceRequestAsync(
                userProfile?.CitizenId,
                long.Parse(userProfile?.CorporateId),
                NavigationServiceParameters.SalaryAdvance.MaxLoanAmount,
                NavigationServiceParameters.SalaryAdvance.Amount,
                NavigationServiceParameters.SalaryAdvance.Fee,
                cancellationToken);

            // The congratulations screen opens this receipt.
            NavigationServiceParameters.SalaryAdvance.ReceiptUrl = response?.ReceiptUrl;

            await NavigateToAsync("SalaryAdvanceCongratulations", NavigationLink.Simple);
        }

        /// <summary>
        /// Saves the beneficiary entered on the details screen and goes on to recharge it.
        /// </summary>
        private async Task AddMobileRechargeBeneficiaryAsync(CancellationToken cancellationToken)
        {
            var beneficiaryToAdd = NavigationService.GetParameter<MobileRechargePostBeneficiaryDetails>("BeneficiaryToAdd");
            var beneficiary = await _mobileRechargeService.AddMobileRechargeBeneficiaryAsync(beneficiaryToAdd, cancellationToken);

            // The saved beneficiary is stored for the recharge screen that opens next.
            NavigationService.AddParameter("SelectedBeneficiary", beneficiary);

            // A RechargeType of "International", in any case, leads to product selection; any
            // other type leads to local recharge.
            await NavigateToAsync(
                StringsHelpers.EqualsCI(beneficiaryToAdd?.RechargeType, "International") ? "InternationalRechargeSelectProduct" : "LocalRechargeMain",
                NavigationLink.Simple);
        }

        /// <summary>
        /// Saves the card holder entered on the details screen as a direct transfer beneficiary
        /// and goes on to the amount.
        /// </summary>
        private async Task AddDirectTransferBeneficiaryAsync(CancellationToken cancellationToken)
        {
            // The account number serves as both the beneficiary's phone number and its bank
            // account number, and the country is always the UAE.
            var accountNumber = NavigationService.GetParameter("AccountNumber");
            var beneficiary = await _moneyTransferService.PostMoneyTransferBeneficiaryAsync(new MoneyTransferBeneficiaryRequest
            {
                TransferMethod = "DIRECTTRANSFER",
                PersonalDetails = new MoneyTransferBeneficiaryPersonalDetails
                {
                    FirstName = NavigationService.GetParameter("FirstName"),
                    CountryCode2 = CountryHelper.UAE.Code2,
                    PhoneNumber = accountNumber
                },
                BankDetails = new MoneyTransferBeneficiaryRequestBankDetails { AccountNumber = accountNumber }
            }, cancellationToken);

            // Stored under the money transfer flow's selected-beneficiary key, so the amount
            // screen finds it there.
            NavigationService.AddParameter(NavigationServiceParameters.MoneyTransfer.SelectedBeneficiary, beneficiary);

            await NavigateToAsync("DirectTransferAmount", NavigationLink.Simple);
        }

        private Task ExecuteResendOtpCodeCommandAsync()
        {
            // Taps during the countdown are ignored.
            if (!CanResendOtp)
            {
                return Task.CompletedTask;
            }

            _retryCount++;

            // The task manager runs the request and supplies its cancellation token.
            return TaskManager.ExecuteWithCancellationToken(RequestOtpCodeAsync);
        }

        /// <summary>
        /// Asks for a code (none is sent when the code is not checked) and starts the wait before
        /// another may be asked for.
        /// </summary>
        private async Task RequestOtpCodeAsync(CancellationToken cancellationToken)
        {
            // The countdown starts before the request is sent, including when no code is requested
            // and when the request fails.
            StartResendCodeTimer();

            if (!IsCodeChecked)
            {
                return;
            }

            try
            {
                await _otpService.RequestOTPCodeAsync(new SendOtpRequest
                {
                    PhoneNumber = PhoneNumber,
                    Reason = NavigationServiceParameters.OTPReason,
                    RetryCount = _retryCount
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                // A failed request is reported, but the countdown keeps running, so the user can
                // resend after 30 seconds.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }

        private void StartResendCodeTimer()
        {
            // Stopping any earlier timer first ensures that only one countdown is ticking.
            StopResendCodeTimer();

            CanResendOtp = false;
            ResendCodeElapsed = ResendCodeIntervalInSeconds;

            // Ticks once a second with AutoReset; starting from 30, the thirtieth tick brings the
            // count to 0.
            _resendCodeTimer = new Timer { Interval = 1000, AutoReset = true };
            _resendCodeTimer.Elapsed += OnResendCodeTimerElapsed;
            _resendCodeTimer.Enabled = true;
        }

        private void StopResendCodeTimer()
        {
            if (_resendCodeTimer == null)
            {
                return;
            }

            _resendCodeTimer.Enabled = false;
            _resendCodeTimer.Elapsed -= OnResendCodeTimerElapsed;
            _resendCodeTimer.Dispose();
            // Clearing the field makes a later call, such as the one from Cleanup after the
            // countdown has ended, return at once.
            _resendCodeTimer = null;
        }

        private void OnResendCodeTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            ResendCodeElapsed--;

            // On reaching zero, the timer is removed and resending becomes possible.
            if (ResendCodeElapsed <= 0)
            {
                StopResendCodeTimer();
                CanResendOtp = true;
            }
        }
    }
}
