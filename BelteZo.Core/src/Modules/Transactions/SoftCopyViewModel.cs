/*
 * Collects a date range and an email address for an emailed card statement, confirms the fee with
 * the user, checks the card balance and submits the request. Start prefills the inputs from the
 * cached profile and the current time. Each input setter and each busy-counter change reruns
 * SetCanContinue, so Continue always reflects the current input and busy state. The fee object
 * comes from NavigationServiceParameters.SoftCopyStatementFee, which the statements screen stores.
 * Failures go through ErrorHandler, and an "InsufficientBalance" message is mapped to a
 * role-specific error key.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Core.Services.Statement;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.Transactions
{
    public class SoftCopyViewModel : ViewModelBase
    {

        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;
        private readonly IPlatformService _platformService;
        private readonly IValidator _emailFormatValidator;
        private readonly IStatementService _statementService;

        /// <summary>
        /// Loaded once per instance in StartAsync and reused on later starts. The catch block also
        /// reads it to pick the error key by role.
        /// </summary>
        private UserProfile _userProfile;

        public IAsyncCommand SelectStartDateAsyncCommand { get; private set; }
        public IAsyncCommand SelectEndDateAsyncCommand { get; private set; }

        private System.DateTime _startDate;
        public System.DateTime StartDate
        {
            get => _startDate;
            set
            {
                Set(ref _startDate, value);
                SetCanContinue();
            }
        }


        private System.DateTime _endDate;
        public System.DateTime EndDate
        {
            get => _endDate;
            set
            {
                Set(ref _endDate, value);
                SetCanContinue();
            }
        }

        private string _email;
        public string Email
        {
            get => _email;
            set
            {
                Set(ref _email, value);
                SetCanContinue();
            }
        }

        public override string NavigationKey => "SoftCopy";

        public SoftCopyViewModel(IPlatformService platformService,
            IUsersService usersService,
            IDialogService dialogService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IStatementService statementService) :
            base(taskManagerFactory, navigationService)
        {
            _platformService = platformService;
            _usersService = usersService;
            _dialogService = dialogService;
            _statementService = statementService;
            // Assigned here and never replaced, so the null fallback in SetCanContinue does not
            // come into play.
            _emailFormatValidator = new EmailFormatValidator();
            SelectStartDateAsyncCommand = Command.Async(ExecuteSelectStartDateCommandAsync);
            SelectEndDateAsyncCommand = Command.Async(ExecuteSelectEndDateCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            if (_userProfile == null)
            {
                _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            }

            // Becomes null when no profile is cached. The validator then decides whether Continue
            // can be enabled.
            Email = _userProfile?.Email;
            // The start date is set first, so its setter briefly compares against the previous
            // EndDate (default on first start). That makes dateRange false until the next line
            // runs. With both taken from UtcNow, the final range ends now and starts 28 days
            // earlier.
            StartDate = System.DateTime.UtcNow.AddDays(-28);
            EndDate = System.DateTime.UtcNow;
        }

        /// <summary>
        /// Both counter overrides recompute Continue, so the button goes off while work is running
        /// and comes back on when the counter drops.
        /// </summary>
        protected override void IncrementBusyCounter()
        {
            base.IncrementBusyCounter();
            SetCanContinue();
        }

        protected override void DecrementBusyCounter()
        {
            base.DecrementBusyCounter();
            SetCanContinue();
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("Soft_Copy");

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                // The increment sits inside the try, so the finally block always undoes it, even
                // when the dialog or a service call throws.
                IncrementBusyCounter();

                var softCopyStatementFee = NavigationServiceParameters.SoftCopyStatementFee;
                // If no fee object was stored, the argument is null and string.Format leaves that
                // spot empty in the message.
                var dialogMessage = string.Format(LocalizationHelpers.GetString("CTA_Soft_Copy_Dialog_Message"), softCopyStatementFee?.Fee?.Amount);
                var dialogResponse = await _dialogService.ShowAsync(dialogMessage
                    , LocalizationHelpers.GetString("CTA_Cancel")
                    , LocalizationHelpers.GetString("CTA_Confirm"), false, cancellationToken);
                // Any response other than Ok ends the command here, without a balance check or a
                // request.
                if (dialogResponse == DialogResponse.Ok)
                {
                    var cardBalance = await _usersService?.GetCardBalanceDetailsAsync(false, cancellationToken);
                    var amount = softCopyStatementFee?.Fee?.Amount ?? 0m;
                    var vatPercentage = softCopyStatementFee?.VatPercentage ?? 0m;
                    // VAT is added as a percentage of the fee. For example, an amount of 10 with
                    // VAT 5 gives 10 + (10 * 5) / 100 = 10.5. A missing fee or VAT counts as 0.
                    var totalAmount = (amount + ((amount * vatPercentage) / 100m));

                    // A null balance skips the check and goes on to the request. A balance below
                    // the total shows the dialog and keeps the user on this screen.
                    if (cardBalance != null && cardBalance.BalanceAmount < totalAmount)
                    {
                        await _dialogService.ShowAsync(LocalizationHelpers.GetError("InsufficientBalance", true), LocalizationHelpers.GetString("CTA_Ok"), cancellationToken);
                    }
                    else
                    {
                        var request = new CardStatementRequest
                        {
                            StartDate = StartDate,
                            EndDate = EndDate,
                            Email = Email,
                            ApplicationId = 1
                        };
                        await _statementService.RequestCardStatementAsync(request, cancellationToken);

                        await NavigateToAsync("StatementPurchased", NavigationLink.Simple);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Matches only an exception whose message is exactly this text. Users whose role
                // equals "ExchangeHouseUser", ignoring case, get the EH_-prefixed key.
                if (ex.Message == "InsufficientBalance")
                {
                    var key = "InsufficientBalanceStatement";
                    if (_userProfile?.Role.EqualsCI("ExchangeHouseUser") == true)
                        key = "EH_InsufficientBalanceStatement";

                    await ErrorHandler.HandleErrorAsync(key, cancellationToken, null, true);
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

        private async Task ExecuteSelectStartDateCommandAsync()
        {
            // The picker opens on the current value. Assigning through the property setter makes
            // SetCanContinue run again.
            StartDate = await _platformService.ShowCalendarDialogAsync(StartDate, null);
        }

        private async Task ExecuteSelectEndDateCommandAsync()
        {
            EndDate = await _platformService.ShowCalendarDialogAsync(EndDate, null);
        }

        private void SetCanContinue()
        {
            var isEmailValid = _emailFormatValidator?.CheckRule(Email) ?? true;
            var dateRange = EndDate > StartDate;
            // The end date must be strictly later than the start date, comparing the time as well.
            // Equal values keep Continue disabled.
            CanContinue = !IsBusy
                          && isEmailValid
                          && dateRange;
        }
    }
}
