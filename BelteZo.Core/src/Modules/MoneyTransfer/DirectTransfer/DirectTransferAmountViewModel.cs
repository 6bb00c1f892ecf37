/*
 * Drives the screen where a user enters the amount for a direct card-to-card transfer. StartAsync
 * loads the card balance and the transfer settings; each loader catches its own failure, returns
 * null and sets a generic error. While the user types, UpdateAmountAsyncCommand checks the amount
 * against those limits and the balance, and every ErrorMessage assignment recomputes CanContinue.
 * On Continue, the user's identity verification is checked first, then the amount. Only if both
 * pass are the fee, amount and method stored as navigation parameters and the summary screen
 * opened. The user profile, the amount and the card balance live in fields shared by all these
 * steps.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using BelteZo.Models.MoneyTransfer;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Core.Modules.MoneyTransfer.DirectTransfer
{
    public class DirectTransferAmountViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;
        private readonly IMoneyTransferService _moneyTransferService;

        /// <summary>
        /// Loaded from the user cache on the first Continue and kept for later attempts on the same
        /// instance.
        /// </summary>
        private UserProfile _userProfile = null;
        /// <summary>
        /// Written by the update command and reset to 1 by StartAsync; read by both validators, by
        /// logging and by SetCanContinue.
        /// </summary>
        private decimal _amount = 0;
        private string _errorMessage;
        private CardBalanceDetails _cardBalance = null;

        public string ErrorMessage
        {
            get => _errorMessage;
            // Every assignment through this setter also recomputes CanContinue; writes straight to
            // _errorMessage skip that recomputation.
            private set
            {
                Set(ref _errorMessage, value);
                SetCanContinue();
            }
        }

        /// <summary>
        /// Null when loading failed; both validators treat null settings as a generic error instead
        /// of comparing against limits.
        /// </summary>
        public DirectTransferSettings DirectTransferSettings { get; private set; }

        public CardBalanceDetails CardBalance
        {
            get => _cardBalance;
            private set => Set(ref _cardBalance, value);
        }

        public override string NavigationKey => "DirectTransferAmount";

        public IAsyncCommand<decimal> UpdateAmountAsyncCommand { get; }

        public DirectTransferAmountViewModel(
            IUsersService usersService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            IMoneyTransferService moneyTransferService)
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _dialogService = dialogService;
            _moneyTransferService = moneyTransferService;
            UpdateAmountAsyncCommand = Command<decimal>.Async(ExecuteUpdateAmountCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // Starting at 1 lets SetCanContinue's positive-amount test pass before the user has
            // entered anything.
            _amount = 1;
            _cardBalance = null;
            // The balance is awaited before the settings, so the two loads run one after the
            // other, not in parallel.
            CardBalance = await GetCardBalanceAsync(cancellationToken);
            DirectTransferSettings = await GetDirectTransferSettingsAsync(cancellationToken);
            // This runs after both loads, so it replaces any generic error a failed load just set;
            // a null balance or null settings is caught again on Continue.
            ErrorMessage = string.Empty;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Holds the screen busy for the whole check, including the loaders' own nested
                // increments and decrements.
                IncrementBusyCounter();

                // Make sure user is verified and Amount is valid.
                if (!await AssertUserIsVerifiedAsync(cancellationToken))
                {
                    return;
                }
                // Verification runs first, so an unverified user gets the identity dialog before
                // any amount error is shown.
                if (!await AssertAmountIsValidAsync(cancellationToken))
                {
                    return;
                }
                LogSubmitEvent(null);


                // Navigate to Summary screen.
                await MoneyTransferHelpers.NavigateToMoneyTransferSummaryScreenAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                // Any exception from the checks or the navigation is logged as a failed submit and
                // then passed to the shared error handler.
                LogSubmitEvent(ex.Message);
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("MoneyTransfer_Type_C3_Title");
        }

        /// <summary>
        /// Returns null instead of throwing, so callers must test the result for null.
        /// </summary>
        private async Task<DirectTransferSettings> GetDirectTransferSettingsAsync(CancellationToken cancellationToken)
        {
            DirectTransferSettings directTransferSettings = null;

            try
            {
                IncrementBusyCounter();
                directTransferSettings = await _moneyTransferService.GetMoneyTransferSettingsAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                directTransferSettings = null;

                ErrorMessage = LocalizationHelpers.GetError("Generic");
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }

            return directTransferSettings;
        }

        private async Task<CardBalanceDetails> GetCardBalanceAsync(CancellationToken cancellationToken)
        {
            CardBalanceDetails cardBalance = null;

            try
            {
                IncrementBusyCounter();
                // Asks for the balance without forcing a refresh.
                cardBalance = await _usersService.GetCardBalanceDetailsAsync(forceRefresh: false, cancellationToken);
            }
            catch (Exception ex)
            {
                cardBalance = null;

                ErrorMessage = LocalizationHelpers.GetError("Generic");
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }

            return cardBalance;
        }

        /// <summary>
        /// Returns true only when the profile's IsVerified is set. Otherwise it shows a dialog and
        /// returns false. A valid but unverified identification, or an Emirates ID status of
        /// Validating, shows the Pending dialog. A Missing Emirates ID shows the Missing dialog and
        /// may start the update flow. Any other status shows Pending.
        /// </summary>
        private async Task<bool> AssertUserIsVerifiedAsync(CancellationToken cancellationToken)
        {
            if (_userProfile == null)
            {
                // Get user profile from cache, if not loaded yet.
                _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            }

            // A null profile after the cache lookup ends the check quietly, with only a log entry
            // and no dialog.
            if (_userProfile == null)
            {
                LogSubmitEvent("NULL user profile");
                return false;
            }

            var isUserVerified = _userProfile.IsVerified;
            var emiratesIdStatus = _userProfile.EmiratesIdStatus;
            var passportStatus = _userProfile.PassportStatus;
            var isIdentificationValid = IdentificationHelpers.IsIdentificationValid(_userProfile);

            if(isUserVerified)
            {
                LogSubmitEvent(null);
                return true;
            }

            // Identification is valid, but waiting for verification.
            if(isIdentificationValid)
            {
                if(!isUserVerified)
                {
                    await _dialogService.ShowRmtDialogAsync("Pending", "DirectTransfer");
                }
                // The failure log joins both statuses, e.g. "EID:Validating||P:Missing".
                LogSubmitEvent(isUserVerified ? null : "EID:" + emiratesIdStatus + "||P:" + passportStatus);
                return isUserVerified;
            }

            // Identification is not valid (and/or not verified).
            var isMissingPassport = StringsHelpers.EqualsCI(passportStatus, "Missing");
            var isMissingEmiratesId = StringsHelpers.EqualsCI(emiratesIdStatus, "Missing");

            // Update already submitted and under verification.
            if (StringsHelpers.EqualsCI(emiratesIdStatus, "Validating"))
            {
                LogSubmitEvent("EID:" + emiratesIdStatus + "||P:" + passportStatus);
                await _dialogService.ShowRmtDialogAsync("Pending", "DirectTransfer");
                return false;
            }

            // Support Missing EmiratesId only for now.
            if (isMissingEmiratesId)
            {
                var dialogResponse = await _dialogService.ShowRmtDialogAsync("Missing", "DirectTransfer");
                if (dialogResponse == DialogResponse.Ok)
                {
                    // Passing isMissingPassport means the update flow allows a passport only when
                    // the passport is also reported missing.
                    await StartUpdateIdentificationFlowAsync(isMissingPassport);
                }
            }
            else
            // Unknown situation --> Not enough info to truly know what to do.
            // Default to saying it's pending in this case while performing RCA (root cause analysis).
            {
                await _dialogService.ShowRmtDialogAsync("Pending", "DirectTransfer");
            }

            LogSubmitEvent("EID:" + emiratesIdStatus + "||P:" + passportStatus);
            return false;
        }

        /// <summary>
        /// Back from the add-beneficiary wizard resets the first tab and returns to
        /// DirectTransferMain instead of the default previous screen.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            var wizardFlow = NavigationServiceParameters.WizardFlow;
            if (wizardFlow == "C3ToC3AddBeneficiary")
            {
                NavigationServiceParameters.MoneyTransfer.C3ToC3_SelectedTopTab = 0;
                return NavigateToAsync("DirectTransferMain", NavigationLink.Simple);
            }
            else
            {
                return base.ExecuteGoBackCommandAsync();
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: settings present, minimum,
        /// maximum, monthly maximum, balance loaded, card status, enough balance. For example, with
        /// MinAmoutToSend 10 and an amount of 5, the minimum-limit message is set and nothing else
        /// is checked.
        /// </summary>
        private async Task<bool> AssertAmountIsValidAsync(CancellationToken cancellationToken)
        {
            if (DirectTransferSettings == null)
            {
                ErrorMessage = LocalizationHelpers.GetError("Generic");
                LogSubmitEvent("[BE]NullDirectTransferSettings");
                return false;
            }

            if (_amount < DirectTransferSettings.MinAmoutToSend)
            {
                ErrorMessage = string.Format(LocalizationHelpers.GetError("DirectTransfer_MinLimit_Format"), DirectTransferSettings.MinAmoutToSend);
                LogSubmitEvent(ErrorMessage);
                return false;
            }

            if (_amount > DirectTransferSettings.MaxAmoutToSend)
            {
                ErrorMessage = string.Format(LocalizationHelpers.GetError("DirectTransfer_MaxLimit_Format"), DirectTransferSettings.MaxAmoutToSend);
                LogSubmitEvent(ErrorMessage);
                return false;
            }

            // The single amount is compared with the monthly cap on its own; nothing here adds
            // amounts already sent this month.
            if (_amount > DirectTransferSettings.MaxAmountToSendPerMonth)
            {
                ErrorMessage = string.Format(LocalizationHelpers.GetError("DirectTransfer_MaxMonthlyLimit_Format"), DirectTransferSettings.MaxAmountToSendPerMonth);
                LogSubmitEvent(ErrorMessage);
                return false;
            }

            // Get balance, if not loaded yet.
            if(_cardBalance == null)
            {
                _cardBalance = await GetCardBalanceAsync(cancellationToken);
            }

            // CardBalance reads the same field the reload above writes, so a successful reload is
            // seen here.
            if(CardBalance == null)
            {
                ErrorMessage = LocalizationHelpers.GetError("CardBalanceUnavailable");
                return false;
            }

            // if card is blocked or hard-blocked, offer to unblock it
            var cardBalanceStatus = CardBalance.CardStatus;
            var cardBalanceIsBlocked = StringsHelpers.EqualsCI(cardBalanceStatus, "Blocked");
            var cardBalanceIsHardBlocked = StringsHelpers.EqualsCI(cardBalanceStatus, "HardBlocked");
            // Status match is case-insensitive. Ok is the Unblock card label; an Ok response
            // leads to the BlockCard screen, and every path here returns false.
            if (cardBalanceIsBlocked || cardBalanceIsHardBlocked)
            {
                // This writes the backing field, so the raw card status becomes the error text
                // without going through the setter's CanContinue update.
                _errorMessage = cardBalanceStatus;
                var dialogResponse = await _dialogService.ShowAsync(null, LocalizationHelpers.GetError("UnblockYourCard"),
                    LocalizationHelpers.GetString("CTA_Cancel"), LocalizationHelpers.GetString("CTA_UnblockCard"), false, ct: cancellationToken);
                if(dialogResponse == DialogResponse.Ok)
                    await NavigateToAsync("BlockCard", NavigationLink.Simple);
                return false;
            }

            // Equality passes: a balance of 100 allows an amount of 100.
            if (CardBalance.BalanceAmount < _amount)
            {
                ErrorMessage = LocalizationHelpers.GetError("DirectTransfer_NotEnoughBalance");
                LogSubmitEvent(LocalizationHelpers.GetError("DirectTransfer_NotEnoughBalance"));
                return false;
            }

            // Clears the error text through the backing field, again without recomputing
            // CanContinue.
            _errorMessage = string.Empty;

            // Store fee & amount in NavigationService.
            NavigationService.AddParameter("Fee", DirectTransferSettings.Fee);
            NavigationService.AddParameter("Amount", _amount);

            // Store method in NavigationServiceParameters.
            NavigationServiceParameters.MoneyTransfer.Method = "DIRECTTRANSFER";

            return true;
        }

        /// <summary>
        /// Live check as the amount changes. It uses the same limits in the same order as the
        /// Continue check, but does no card-status test, no logging and no navigation. With balance
        /// 50 and an amount of 80 that is within all limits, it sets the not-enough-balance message
        /// and CanContinue becomes false.
        /// </summary>
        private Task ExecuteUpdateAmountCommandAsync(decimal amount)
        {
            _amount = amount;

            if (CardBalance == null || DirectTransferSettings == null)
            {
                // While loading is still in progress, missing data is not reported, so a pending
                // load does not show as an error.
                if (!IsBusy)
                {
                    ErrorMessage = LocalizationHelpers.GetError("Generic");
                }
            }
            else if (_amount < DirectTransferSettings.MinAmoutToSend)
            {
                ErrorMessage = string.Format(LocalizationHelpers.GetError("DirectTransfer_MinLimit_Format"), DirectTransferSettings.MinAmoutToSend);
            }
            else if (_amount > DirectTransferSettings.MaxAmoutToSend)
            {
                ErrorMessage = string.Format(LocalizationHelpers.GetError("DirectTransfer_MaxLimit_Format"), DirectTransferSettings.MaxAmoutToSend);
            }
            else if (_amount > DirectTransferSettings.MaxAmountToSendPerMonth)
            {
                ErrorMessage = string.Format(LocalizationHelpers.GetError("DirectTransfer_MaxMonthlyLimit_Format"), DirectTransferSettings.MaxAmountToSendPerMonth);
            }
            else if (_amount > CardBalance.BalanceAmount)
            {
                ErrorMessage = LocalizationHelpers.GetError("DirectTransfer_NotEnoughBalance");
            }
            else
            {
                ErrorMessage = string.Empty;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// A null or blank message is logged as success. LogSubmitEvent(null) with amount 250 logs
        /// Status "success", an empty Error Message and Amount Entered "250".
        /// </summary>
        private void LogSubmitEvent(string errorMessage)
        {
            var data = new Dictionary<string, string>
            {
                ["Status"] = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail",
                ["Error Message"] = errorMessage ?? string.Empty,
                ["Amount Entered"] = _amount.ToString()
            };
            EventTracker?.Log("c3toc3_enter_amount", data);
        }

        private void SetCanContinue()
        {
            // Both conditions are needed: an amount of 0 blocks Continue even when there is no
            // error text.
            CanContinue = _amount > 0 && string.IsNullOrWhiteSpace(ErrorMessage);
        }

        /// <summary>
        /// Every identification-update parameter is set before navigating, so the photo screens
        /// start with this flow's values. Finishing leads to the Dashboard, and the cancel
        /// destination is cleared.
        /// </summary>
        private async Task StartUpdateIdentificationFlowAsync(bool allowPassport)
        {
            NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.New;
            NavigationServiceParameters.KYC.FinishDestinationKey = "Dashboard";
            NavigationServiceParameters.KYC.CancelDestinationKey = null;
            NavigationServiceParameters.WizardFlow = "UpdateEmiratesId";
            NavigationServiceParameters.KYC.IdentificationDocumentType = BelteZo.Models.KYC.IdentificationDocumentType.EmiratesId;
            NavigationServiceParameters.KYC.AllowPassport = allowPassport;
            await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
        }
    }
}
