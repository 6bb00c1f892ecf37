/*
 * Builds the review list for a new beneficiary and posts it when the user continues. StartAsync
 * reads the country, the transfer method and the compliance flag, and then fills
 * BeneficiaryDetails. ExecuteContinueCommandAsync chooses one of two add calls depending on
 * whether a server review is stored, clears that review, and then routes on the returned status to
 * the info screen or to sending money. All of what the screen shows or sends comes from navigation
 * parameters and from the shared NavigationServiceParameters state that earlier screens filled. A
 * tracking event is logged on load and after every continue attempt.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    /// <summary>
    /// Last step of adding a beneficiary: shows what was entered and, on Continue, adds the
    /// beneficiary and goes on to send money to it. The details come either from the server's
    /// review of the field groups (MoneyTransferReviewDetails, set by the beneficiary details
    /// screen) or from the values the personal and bank screens stored as navigation parameters.
    /// </summary>
    public class MoneyTransferBeneficiaryReviewViewModel : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// Used only to build the request when no server review is stored.
        /// </summary>
        private readonly INavigationParametersService _navigationParametersService;
        /// <summary>
        /// Maps each shown label to its value; GetBeneficiaryDetails fills it once on start.
        /// </summary>
        private Dictionary<string, string> _beneficiaryDetails;
        private string _transferType;
        private bool _hideChangePurpose;

        public override string NavigationKey => "MoneyTransferBeneficiaryReview";

        public Dictionary<string, string> BeneficiaryDetails
        {
            get => _beneficiaryDetails;
            private set => Set(ref _beneficiaryDetails, value);
        }

        public string TransferType
        {
            get => _transferType;
            private set => Set(ref _transferType, value);
        }

        /// <summary>
        /// With the Western Union compliance changes the purpose is chosen on the reasons screen
        /// just before this one, so it is not offered again here.
        /// </summary>
        public bool HideChangePurpose
        {
            get => _hideChangePurpose;
            private set => Set(ref _hideChangePurpose, value);
        }

        public Country SelectedCountry { get; private set; }

        public IAsyncCommand ChangeMoneyTransferReasonAsyncCommand { get; }
        public IAsyncCommand<string> NavigateToVideoHelpPageAsyncCommand { get; }

        public MoneyTransferBeneficiaryReviewViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMoneyTransferService moneyTransferService,
            IUsersService usersService,
            INavigationParametersService navigationParametersService)
            : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _usersService = usersService;
            _navigationParametersService = navigationParametersService;

            ChangeMoneyTransferReasonAsyncCommand = Command.Async(ExecuteChangeMoneyTransferReasonCommandAsync);
            NavigateToVideoHelpPageAsyncCommand = Command<string>.Async(ExecuteNavigateToVideoHelpPageCommandAsync);
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("AddBeneficiary");

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            EventTracker?.Log("v3_mt_screen_load", new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title }
            });

            // SelectedCountry must be read before GetBeneficiaryDetails runs, because that method
            // adds the country's name as a row.
            SelectedCountry = NavigationService.GetParameter<Country>("SelectedCountry");
            TransferType = NavigationServiceParameters.MoneyTransfer.Method;
            HideChangePurpose = Globals.MoneyTransfer.WUComplianceChangesEnabled;
            BeneficiaryDetails = GetBeneficiaryDetails();
            // Nothing on this screen is validated, so Continue is enabled as soon as the details
            // are filled.
            CanContinue = true;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            var errorMessage = string.Empty;
            try
            {
                IncrementBusyCounter();

                var reviewDetails = NavigationServiceParameters.MoneyTransfer.MoneyTransferReviewDetails;
                // With a stored review, the field codes of the stored groups go to the add
                // endpoint. Without one, the request is built from the values that the personal
                // and bank screens stored.
                var beneficiary = reviewDetails != null
                    ? await _moneyTransferService.PostAddMoneyTransferBeneficiaryAsync(await GetPostBeneficiaryRequestAsync(cancellationToken), cancellationToken)
                    : await _moneyTransferService.PostMoneyTransferBeneficiaryAsync(MoneyTransferHelpers.BuildMoneyTransferBeneficiaryRequest(_navigationParametersService), cancellationToken);
                // The review is used up once the beneficiary is posted, so a later add does not
                // show or post it again.
                NavigationServiceParameters.MoneyTransfer.MoneyTransferReviewDetails = null;
                // Set right after the post, even when the response is null or failed, before any
                // status is checked.
                Globals.IsMTBeneficiariesForceRefreshRequired = true;

                if (beneficiary == null)
                {
                    // This text makes the finally log the attempt as a failure, even though the
                    // method returns early.
                    errorMessage = "[FE]NullBeneficiaryPOSTResponse";
                    await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, new Dictionary<string, string>
                    {
                        { "error", errorMessage }
                    }, true);
                    return;
                }

                // A "Failed" status, in any case, goes into errorMessage so the attempt is logged
                // as a failure, and it opens the info screen in its beneficiary-check mode.
                if (beneficiary.Status.EqualsCI("Failed"))
                {
                    errorMessage = beneficiary.Status;
                    NavigationServiceParameters.MoneyTransfer.InfoType = MoneyTransferInfoTypes.BenificiaryCheck;
                    await NavigateToAsync("MoneyTransferInfo", NavigationLink.Simple);
                }
                else if (beneficiary.Status.EqualsCI("Approved") || beneficiary.Status.EqualsCI("Pending") || beneficiary.SubStatus.EqualsCI("WaitingForRMTProfileCreation"))
                {
                    // Approved or pending beneficiaries, and those waiting for profile creation,
                    // become the default, are counted locally and are then used to send money. Any
                    // other status leaves the user on this screen, and the attempt is logged as a
                    // success.
                    await MoneyTransferHelpers.UpdateBeneficiarySmartDefaultAsync(beneficiary, cancellationToken);
                    await MoneyTransferHelpers.UpdateMTInternationalBeneficiaryCountLocally(cancellationToken);
                    await NavigateToBeneficiarySendMoneyAsync(beneficiary, cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // The exception message is logged as the error text; the shared handler shows the
                // error to the user.
                errorMessage = ex.Message;
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
                // Runs on every path, including the early return. The attempt is logged as "fail"
                // when errorMessage holds text, so an exception, a null response and a "Failed"
                // status all count as failures.
                EventTracker?.Log("v3_mt_continue_button_submit", new Dictionary<string, string>
                {
                    { "ScreenName", NavigationKey },
                    { "Screen Title", Title },
                    { "Status", string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail" },
                    { "Error Message", errorMessage ?? string.Empty }
                });
            }
        }

        /// <summary>
        /// The server's review rows when there are any; otherwise the name and the bank values the
        /// earlier screens stored, each under its field hint.
        /// </summary>
        private Dictionary<string, string> GetBeneficiaryDetails()
        {
            var details = new Dictionary<string, string>();

            var summary = NavigationServiceParameters.MoneyTransfer.MoneyTransferReviewDetails?.BeneficarySummary;
            // When review rows are present, they alone make up the list. A row without a label is
            // skipped, and a repeated label keeps its last value.
            if (summary.Any())
            {
                foreach (var row in summary)
                {
                    if (row?.Label != null)
                        details[row.Label] = row.Value;
                }
                return details;
            }

            var names = new List<string>();
            foreach (var key in new[] { "FirstName", "MiddleName", "LastName" })
            {
                var part = NavigationService.GetParameter<string>(key);
                if (!string.IsNullOrWhiteSpace(part))
                    names.Add(part);
            }
            // Blank name parts are dropped before joining, so "Jane", a blank and "Doe" give "Jane
            // Doe". The name row is added even when every part is blank, and then holds an empty
            // string.
            details[LocalizationHelpers.GetString("Name")] = string.Join(" ", names);

            if (SelectedCountry != null)
                details[LocalizationHelpers.GetString("Country")] = SelectedCountry.Name;

            // A bank picked through the search takes precedence over one found from an IFSC code.
            var bankName = NavigationService.GetParameter<MoneyTransferBank>("MoneyTransferSearchBank")?.Name
                           ?? NavigationService.GetParameter<MoneyTransferBankBranchFromIFSC>("BankBranchFromIFSC")?.BankName;
            if (!string.IsNullOrWhiteSpace(bankName))
                details[LocalizationHelpers.GetString("Bank_Name")] = bankName;

            // Each of these values is shown under its field hint, and only when it is not blank.
            foreach (var type in new[] { "IFSCCode", "AccountNumber", "IBAN" })
            {
                var value = NavigationService.GetParameter<string>(type);
                if (!string.IsNullOrWhiteSpace(value))
                    details[MoneyTransferHelpers.GetHint(type)] = value;
            }

            return details;
        }

        /// <summary>
        /// The same request the beneficiary details screen sent for review: every field of the
        /// stored groups, the chosen bank and branch, and the purpose (8, the default, when none
        /// was chosen).
        /// </summary>
        private async Task<PostBeneficiaryRequest> GetPostBeneficiaryRequestAsync(CancellationToken cancellationToken)
        {
            var submittedFields = new List<SubmittedField>();

            var groups = NavigationServiceParameters.MoneyTransfer.MoneyTransferInputFields;
            // Every field of every stored group is sent with its selected value, in group order; a
            // group with no field list adds nothing.
            if (groups.Any())
            {
                foreach (var group in groups)
                {
                    if (group.InputFields == null)
                        continue;

                    foreach (var field in group.InputFields)
                    {
                        submittedFields.Add(new SubmittedField { FieldCode = field.FieldCode, FieldValue = field.SelectedValue });
                    }
                }
            }

            // The bank and branch ids are added after the group fields, as "BankId" and
            // "BranchId", each only when one was chosen.
            var bank = NavigationServiceParameters.SelectedBankDetials;
            if (bank != null)
                submittedFields.Add(new SubmittedField { FieldCode = "BankId", FieldValue = bank.Id.ToString() });

            var bankBranch = NavigationService.GetParameter<MoneyTransferBankBranch>("MoneyTransferSearchBankBranch");
            if (bankBranch != null)
                submittedFields.Add(new SubmittedField { FieldCode = "BranchId", FieldValue = bankBranch.Id.ToString() });

            // Without a cached profile, the user id is sent as an empty string.
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            return new PostBeneficiaryRequest
            {
                UserId = userProfile?.Id ?? string.Empty,
                MoneyTransferMethodId = NavigationServiceParameters.MoneyTransfer.TransferMethod.Id,
                MoneyTransferReasonId = NavigationService.GetParameter<MoneyTransferReason>("MoneyTransferReasons")?.Id ?? 8,
                SubmittedFields = submittedFields
            };
        }

        private async Task NavigateToBeneficiarySendMoneyAsync(MoneyTransferBeneficiary beneficiary, CancellationToken cancellationToken)
        {
            var countries = await _moneyTransferService.GetMoneyTransferCorridorsAsync(cancellationToken);
            // First needs an exact, case-sensitive match on the corridor code and throws when none
            // matches; that exception reaches the continue command's catch, which reports it. The
            // country and the beneficiary are stored before navigating so that the next screen can
            // read them.
            NavigationService.AddParameter("SelectedCountry", countries.First(c => c.Code2 == beneficiary.CountryCode2));
            NavigationService.AddParameter("SelectedBeneficiary", beneficiary);

            // When the stories are loaded for this send, they take over and the rate screen is not
            // opened from here.
            if (await MoneyTransferHelpers.LoadMTStoriesIfEligible("MoneyTransfer_SendMoney"))
                return;

            await NavigateToAsync("MoneyTransferRateSendMoney", NavigationLink.Simple);
        }

        /// <summary>
        /// Opens the reasons screen to pick another purpose; the chosen reason is read from the
        /// "MoneyTransferReasons" parameter when the request is built.
        /// </summary>
        private Task ExecuteChangeMoneyTransferReasonCommandAsync() =>
            NavigateToAsync("MoneyTransferReasons", NavigationLink.Simple);

        /// <summary>
        /// Passes this screen's key along with the video identifier.
        /// </summary>
        private Task ExecuteNavigateToVideoHelpPageCommandAsync(string identifier) =>
            MoneyTransferHelpers.ExecuteNavigateToVideoHelpPageCommandAsync(identifier, NavigationKey);
    }
}
