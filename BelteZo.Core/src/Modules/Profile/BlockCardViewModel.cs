/*
 * Drives a profile screen that blocks or unblocks the user's card, depending on the card status
 * loaded from the users service. On start it does one of two things. If the navigation parameter
 * IsUnblockingCard is set, it runs the unblock confirmation. Otherwise it fetches the card
 * details. Setting CardStatus or HardBlockType recomputes CanContinue and refreshes Title, so the
 * screen follows the status. The Continue command sends a blocked or hard-blocked card to the
 * unblock flow and any other status to the block flow. The unblock flow either goes to an ID
 * renewal wizard, shows an "unable to unblock" dialog, or navigates to the OTP screen.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models;
using BelteZo.Models.KYC;
using BelteZo.Models.Consts;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.Profile
{
    public class BlockCardViewModel : ViewModelBase
    {
        readonly IDialogService _dialogService;
        readonly IUsersService _usersService;

        /// <summary>
        /// Public field assigned once in the constructor; when executed it navigates to the
        /// RequestCard screen.
        /// </summary>
        public IAsyncCommand RequestNewCardCommandAsync;

        string _cardStatus;
        string _hardBlockType;

        /// <summary>
        /// Status text from the card details, or "Blocked" after a successful block. A null or
        /// blank value disables Continue through SetCanContinue, and the title is re-raised because
        /// GetTitle reads this property.
        /// </summary>
        public string CardStatus
        {
            get { return _cardStatus; }
            private set
            {
                Set(ref _cardStatus, value);

                SetCanContinue();
                RaisePropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Read only by UnblockCardAsync, where the value "KYC" selects the ID renewal path and any
        /// other value leads to the "unable to unblock" dialog.
        /// </summary>
        public string HardBlockType
        {
            get { return _hardBlockType; }
            private set
            {
                Set(ref _hardBlockType, value);

                SetCanContinue();
                RaisePropertyChanged(nameof(Title));
            }
        }

        public override string NavigationKey => "BlockCard";

        public BlockCardViewModel(
            ITaskManagerFactory taskManagerFactory,
            IDialogService dialogService,
            IUsersService usersService,
            INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _usersService = usersService;

            RequestNewCardCommandAsync = Command.Async(ExecutRequestNewCardCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // The flag is deleted before the confirmation runs, so a later start of this screen
            // loads the status instead of asking again.
            if (NavigationService.GetParameter<bool>("IsUnblockingCard"))
            {
                NavigationService.DeleteParameter("IsUnblockingCard");
                await ConfirmAndUnblockCardAsync(cancellationToken);
            }
            else
            {
                try
                {
                    // Every IncrementBusyCounter in this class is paired with a
                    // DecrementBusyCounter in a finally block, so the busy count is restored even
                    // when a call throws.
                    IncrementBusyCounter();

                    var details = await _usersService.GetCardBalanceDetailsAsync(true, cancellationToken);

                    // A null details object leaves both properties null, which keeps Continue
                    // disabled.
                    CardStatus = details?.CardStatus;
                    HardBlockType = details?.HardBlockType;
                }
                catch (Exception ex)
                {
                    await TaskManager.ExecuteWithCancellationToken(ct => ErrorHandler.HandleErrorAsync(ex, ct));
                }
                finally
                {
                    DecrementBusyCounter();
                }
            }
        }

        /// <summary>
        /// The switch compares exact strings: both "HardBlocked" and "Blocked" show the unblock
        /// label, and any other value, including null, shows the block label.
        /// </summary>
        protected override string GetTitle()
        {
            switch(CardStatus)
            {
                case "HardBlocked":
                case "Blocked":
                    return LocalizationHelpers.GetString("CTA_UnblockCard");
                default:
                    return LocalizationHelpers.GetString("CTA_BlockCard");
            }
        }

        Task ExecutRequestNewCardCommandAsync()
        {
            return NavigateToAsync("RequestCard");
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Matched case-insensitively, so "blocked" also counts as blocked and takes the
            // unblock path.
            var isHardBlocked = StringsHelpers.EqualsCI(CardStatus, "HardBlocked");
            var isBlocked = StringsHelpers.EqualsCI(CardStatus, "Blocked");

            if (isHardBlocked || isBlocked)
            {
                await TaskManager.ExecuteWithCancellationToken(UnblockCardAsync);
            }
            else
            {
                await TaskManager.ExecuteWithCancellationToken(BlockCardAsync);
            }
        }

        protected override async Task ExecuteGoBackCommandAsync()
            => await NavigateToAsync("Profile");


        async Task BlockCardAsync(CancellationToken cancellationToken)
        {
            var isHardBlocked = StringsHelpers.EqualsCI(CardStatus, "HardBlocked");
            var isBlocked = StringsHelpers.EqualsCI(CardStatus, "Blocked");

            // Repeats the status check so that a card that is already blocked is never sent a
            // block request.
            if (isHardBlocked || isBlocked)
            {
                return;
            }

            var response = await _dialogService.ShowAsync(
                LocalizationHelpers.GetString("CTA_BlockCard_Title"),
                LocalizationHelpers.GetString("CTA_BlockCard_Message"),
                LocalizationHelpers.GetString("CTA_Cancel"),
                LocalizationHelpers.GetString("CTA_BlockCard"),
                false, ct: cancellationToken);

            // Any response other than Ok, such as cancelling, leaves the card and CardStatus
            // unchanged.
            if (response == DialogResponse.Ok)
            {
                try
                {
                    IncrementBusyCounter();

                    await _usersService.BlockCardAsync(cancellationToken);
                    // Set locally without refetching. The title then switches to the unblock
                    // label, and the next Continue goes to UnblockCardAsync.
                    CardStatus = "Blocked";
                }
                catch (Exception ex)
                {
                    await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                }
                finally
                {
                    DecrementBusyCounter();
                }
            }
        }

        async Task UnblockCardAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                // For a hard block, only a "KYC" block type offers a way forward. If the renewal
                // dialog is declined, execution falls through to the Blocked check. That check
                // fails for "HardBlocked", so nothing further happens.
                if (StringsHelpers.EqualsCI(CardStatus, "HardBlocked"))
                {
                    if (StringsHelpers.EqualsCI(HardBlockType, "KYC"))
                    {
                        var response = await _dialogService.ShowRmtDialogAsync("Expired", "BillPayments");

                        if (response == DialogResponse.Ok)
                        {
                            // The wizard parameters are set before navigating. The flow finishes
                            // on Dashboard, has no cancel destination, accepts only an Emirates ID
                            // renewal and excludes passports.
                            NavigationServiceParameters.WizardFlow = "UpdateEmiratesId";
                            NavigationServiceParameters.KYC.FinishDestinationKey = "Dashboard";
                            NavigationServiceParameters.KYC.CancelDestinationKey = null;
                            NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
                            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
                            NavigationServiceParameters.KYC.AllowPassport = false;

                            await NavigateToAsync("IdPhotoFront");
                            return;
                        }
                        
                    }
                    else
                    {
                        await _dialogService.ShowAsync(
                            LocalizationHelpers.GetString("CTA_UnableToUnblock_Title"),
                            LocalizationHelpers.GetString("CTA_UnableToUnblock_Message"),
                            LocalizationHelpers.GetString("CTA_OkGotIt"),
                            ct: cancellationToken);

                        return;
                    }
                }

                // A soft-blocked card needs an OTP. The reason "UnblockCard" and the phone number
                // are stored for the OtpCode screen.
                if (StringsHelpers.EqualsCI(CardStatus, "Blocked"))
                {
                    NavigationServiceParameters.OTPReason = "UnblockCard";

                    var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken).ConfigureAwait(false);
                    // If no cached profile exists, navigation still happens but no PhoneNumber
                    // parameter is added.
                    if (userProfile != null)
                    {
                        NavigationService.AddParameter("PhoneNumber", userProfile.PhoneNumber);
                    }

                    await NavigateToAsync("OtpCode");
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Runs when the screen starts with IsUnblockingCard set. The user confirms a second time
        /// before the service call.
        /// </summary>
        async Task ConfirmAndUnblockCardAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                // This ShowAsync overload takes a message, a cancel label and a confirm label,
                // with no separate title.
                var response = await _dialogService.ShowAsync(
                    LocalizationHelpers.GetString("CTA_UnblockCard_Message"),
                    LocalizationHelpers.GetString("CTA_Cancel"),
                    LocalizationHelpers.GetString("CTA_UnblockCard"),
                    false, ct: cancellationToken);

                if (response == DialogResponse.Ok)
                {
                    await _usersService.UnblockCardAsync(cancellationToken);
                    // Refetches after unblocking, so CardStatus reflects the server's value rather
                    // than an assumed one. HardBlockType is not updated here.
                    var details = await _usersService.GetCardBalanceDetailsAsync(true, cancellationToken);

                    CardStatus = details?.CardStatus;
                }
                else
                {
                    // revert back to previous state
                    CardStatus = "Blocked";
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        void SetCanContinue()
        {
            // For example, null, "" or "  " give false, and "Active" gives true.
            CanContinue = !string.IsNullOrWhiteSpace(CardStatus);
        }
    }
}
