/*
 * Drives the screen where a money-transfer beneficiary's bank account number or IBAN is entered
 * and the Continue button is enabled or disabled. StartAsync reads the country and bank from
 * navigation parameters, or builds the bank from an IFSC branch result. It then builds the input
 * details, and SetCanContinue re-checks them on every change. On Continue, a Pakistan entry that
 * is non-blank and not all digits takes the IBAN path, and every other entry takes the
 * account-number path. Each path either sends the user to an existing matching beneficiary or
 * stores the number as a navigation parameter and opens the review screen. Navigation parameters
 * are the state shared with other screens, so failures delete what the path added.
 */
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;
using MoneyTransferBankSearch = BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;

namespace BelteZo.Core.Modules.MoneyTransfer
{
  public class MoneyTransferBeneficiaryBankAccountViewModel : BelteZo.Base.ViewModels.ViewModelBase, IInputDetailValueChangedListener
  {
    /// <summary>
    /// Created in the constructor; SetCanContinue falls back to its CheckRule only for details that
    /// neither the Pakistan rule nor the bank length limits decide.
    /// </summary>
    private readonly IValidator _inputDetailsValidator;
    private readonly IMoneyTransferService _moneyTransferService;
    private readonly ILoginService _loginService;
    /// <summary>
    /// Serves two roles: the minimum length of a Pakistan entry that starts with a letter, and the
    /// maximum length of any Pakistan entry, digits included.
    /// </summary>
    private const int PK_IBAN_LENGTH = 24;
    private string _countryCode;
    /// <summary>
    /// Filled from the "MoneyTransferSearchBank" parameter or built from an IFSC branch; its
    /// AccountNumberLimits and AccountNumberLengthLimitType drive the length checks in
    /// SetCanContinue.
    /// </summary>
    private MoneyTransferBankSearch.MoneyTransferBank _selectedBankDetails;
    private List<BelteZo.Models.InputDetail> _details;

    public string CountryCode2
    {
      get => this._countryCode;
      private set => this.Set<string>(ref this._countryCode, value, false, nameof (CountryCode2));
    }

    public MoneyTransferBankSearch.MoneyTransferBank SelectedBankDetails
    {
      get => this._selectedBankDetails;
      private set => this.Set<MoneyTransferBankSearch.MoneyTransferBank>(ref this._selectedBankDetails, value, false, nameof (SelectedBankDetails));
    }

    public List<BelteZo.Models.InputDetail> Details
    {
      get => this._details;
      set
      {
        // CanContinue is recomputed right after assignment so a newly built list is validated at
        // once, before any value-changed callback fires.
        this.Set<List<BelteZo.Models.InputDetail>>(ref this._details, value, false, nameof (Details));
        this.SetCanContinue();
      }
    }

    /// <summary>
    /// Also passed to InputDetailsFactory.Get to choose the fields, and logged as "ScreenName" in
    /// the tracking events.
    /// </summary>
    public override string NavigationKey => "MoneyTransferBeneficiaryBankAccount";

    public MoneyTransferBeneficiaryBankAccountViewModel(
      ITaskManagerFactory taskManagerFactory,
      INavigationService navigationService,
      ILoginService loginService,
      IMoneyTransferService moneyTransferService)
      : base(taskManagerFactory, navigationService)
    {
      this._moneyTransferService = moneyTransferService;
      this._inputDetailsValidator = new Base.Validators.InputFieldValidator();
      this._loginService = loginService;
    }

    public override void Cleanup()
    {
      // Writes the field directly, bypassing Set, so no property-change notification is raised for
      // Details.
      this._details = null;
      base.Cleanup();
    }

    /// <summary>
    /// The view model passes itself to InputDetailsFactory.Get as this listener, so each edited
    /// detail re-runs the Continue check.
    /// </summary>
    public void OnValueChanged(BelteZo.Models.InputDetail detail) => this.SetCanContinue();

    protected override string GetTitle() => LocalizationHelpers.GetString("AddBeneficiary");

    protected override async Task StartAsync(CancellationToken cancellationToken)
    {
      try
      {
        // Paired with the DecrementBusyCounter in finally, so the counter balances even when
        // loading throws.
        this.IncrementBusyCounter();
        await base.StartAsync(cancellationToken);
        Dictionary<string, string> attributes = new Dictionary<string, string>()
        {
          {
            "ScreenName",
            this.NavigationKey
          },
          {
            "Screen Title",
            this.Title
          }
        };
        this.EventTracker?.Log("v3_mt_screen_load", attributes);
        // SelectedBankDetails must be read before SetIndianBankDetailsFromIFSCCode, which only
        // fills it when no searched bank was passed.
        BelteZo.Models.Api.Country country = this.NavigationService.GetParameter<BelteZo.Models.Api.Country>("SelectedCountry");
        this.SelectedBankDetails = this.NavigationService.GetParameter<MoneyTransferBankSearch.MoneyTransferBank>("MoneyTransferSearchBank");
        this.CountryCode2 = country?.Code2;
        this.SetIndianBankDetailsFromIFSCCode();
        // SelectedBankDetails must be non-null here; when it is null the dereference throws, the
        // catch only logs the error, and Details stays unset.
        this.Details = InputDetailsFactory.Get(this, this.NavigationKey, this.CountryCode2, this.SelectedBankDetails.AccountNumberLimits);
        // Removes navigation parameters left for these details by an earlier pass; on the
        // account-number path they are added back only after a successful beneficiary check.
        NavigationHelpersCore.DeleteInputDetailsFromNavigationParameters(this.NavigationService, this.Details);
        this.SetCanContinue();
      }
      catch (Exception ex)
      {
        await this.EventTracker?.ErrorAsync(ex);
      }
      finally
      {
        this.DecrementBusyCounter();
        // Raised in finally so the view refreshes the bank display on both success and failure.
        this.RaisePropertyChanged("SelectedBankDetails");
      }
    }

    /// <summary>
    /// Only acts when no searched bank was passed and a "BankBranchFromIFSC" parameter exists; the
    /// branch's bank fields and limits are copied into a new bank object.
    /// </summary>
    private void SetIndianBankDetailsFromIFSCCode()
    {
      if (this.SelectedBankDetails != null)
        return;
      MoneyTransferBankBranchFromIFSC bankBranch = this.NavigationService.GetParameter<MoneyTransferBankBranchFromIFSC>("BankBranchFromIFSC");
      if (bankBranch == null)
        return;
      this.SelectedBankDetails = new MoneyTransferBankSearch.MoneyTransferBank()
      {
        AccountNumberLengthLimitType = bankBranch.AccountNumberLengthLimitType,
        AccountNumberLimits = bankBranch.AccountNumberLimits,
        Id = bankBranch.BankId,
        Name = bankBranch.BankName,
        LogoUrl = bankBranch.BankLogoUrl
      };
    }

    protected override async Task ExecuteContinueCommandAsync(
      CancellationToken cancellationToken)
    {
      // Example: country "PK" with "12345678" is all digits and takes the account path; "PK36 ..."
      // contains letters and takes the IBAN path; a blank value, or any country other than PK,
      // always takes the account path.
      string detailValue = MoneyTransferHelpers.GetDetailValue(this.Details, "AccountNumberOrIBAN");
      if (!StringsHelpers.EqualsCI(this.CountryCode2, "PK") || string.IsNullOrWhiteSpace(detailValue) || StringsHelpers.IsNumeric(detailValue))
      {
        await this.ExecuteContinueCommandAsyncForAccountNumber(cancellationToken);
      }
      else
      {
        await this.ExecuteContinueCommandAsyncForIBAN(cancellationToken, detailValue);
      }
    }

    private async Task ExecuteContinueCommandAsyncForAccountNumber(
      CancellationToken cancellationToken)
    {
      // Stays empty unless an exception is caught; LogContinueEvent turns an empty message into
      // "success".
      string errorMessage = string.Empty;
      // The account number is read before RemoveSpacesFromAccountNumber runs. The request and the
      // existing-beneficiary lookup use this value as it was typed; the log reads the detail again
      // after the spaces are removed.
      string accountNumber = StringsHelpers.EqualsCI(this.CountryCode2, "PK") ? MoneyTransferHelpers.GetDetailValue(this.Details, "AccountNumberOrIBAN") : MoneyTransferHelpers.GetDetailValue(this.Details, "AccountNumber");
      try
      {
        this.IncrementBusyCounter();
        this.EventTracker?.Log("v2_transfer_acno");
        // Mutates the matching detail's Value in place, which is why the log reads the number
        // again later.
        this.RemoveSpacesFromAccountNumber();
        MoneyTransferCheckBeneficiaryDetailsRequest request = new MoneyTransferCheckBeneficiaryDetailsRequest()
        {
          FirstName = this.NavigationService.GetParameter("FirstName"),
          LastName = this.NavigationService.GetParameter("LastName"),
          CountryCode2 = this.CountryCode2,
          TransferMethod = NavigationServiceParameters.MoneyTransfer.Method,
          AccountNumber = accountNumber
        };
        // A false result skips navigation entirely; finally still runs and logs "success", because
        // no message was set.
        if (await this._moneyTransferService.CheckBeneficiaryDetailsAsync(request, cancellationToken))
        {
          // For Pakistan only the single "AccountNumber" parameter is passed on, and any "IBAN"
          // left by an earlier IBAN attempt is removed so the review screen sees one number.
          if (StringsHelpers.EqualsCI(this.CountryCode2, "PK"))
          {
            this.NavigationService.DeleteParameter("IBAN");
            this.NavigationService.AddParameter("AccountNumber", (object) request?.AccountNumber);
          }
          else
            NavigationHelpersCore.AddInputDetailsToNavigationParameters(this.NavigationService, this.Details);
          await this.ReviewBeneficiaryAsync(cancellationToken);
        }
      }
      catch (Exception ex)
      {
        // Undoes the parameters this path may have added, so a retry starts without stale values.
        if (StringsHelpers.EqualsCI(this.CountryCode2, "PK"))
          this.NavigationService.DeleteParameter("AccountNumber");
        NavigationHelpersCore.DeleteInputDetailsFromNavigationParameters(this.NavigationService, this.Details);
        errorMessage = ex.Message;
        // A "UserBlocked" failure logs the user out instead of showing an error.
        if (StringsHelpers.EqualsCI(errorMessage, "UserBlocked"))
        {
          await this._loginService.LogoutAsync(LogoutReasons.UserBlocked);
        }
        else
        {
          string transferMethod = NavigationServiceParameters.MoneyTransfer.Method ?? string.Empty;
          // For bank transfers, a duplicate-beneficiary or duplicate-account error becomes a jump
          // to the existing beneficiary when one matches; the return skips HandleErrorAsync, but
          // finally still deletes the list and logs.
          if ((StringsHelpers.EqualsCI(errorMessage, "BeneficiaryAlreadyExists") || StringsHelpers.EqualsCI(errorMessage, "AccountNumberAlreadyExists")) && StringsHelpers.EqualsCI(transferMethod, "BANKTRANSFER"))
          {
            MoneyTransferBeneficiary byAccountNumber = this.GetIntendedBeneficiaryByAccountNumber(accountNumber);
            if (byAccountNumber != null)
            {
              await this.NavigateToBeneficiarySendMoneyAsync(cancellationToken, byAccountNumber);
              return;
            }
          }
          await this.ErrorHandler.HandleErrorAsync(ex, cancellationToken);
        }
      }
      finally
      {
        // The existing-beneficiaries list is removed on every outcome of this path, so later
        // lookups see nothing until it is set again.
        this.NavigationService.DeleteParameter("ExistingBeneficiaries");
        this.LogContinueEvent(errorMessage);
        this.DecrementBusyCounter();
      }
    }

    private async Task ExecuteContinueCommandAsyncForIBAN(
      CancellationToken cancellationToken,
      string iban)
    {
      string errorMessage = string.Empty;
      try
      {
        this.IncrementBusyCounter();
        this.RemoveSpacesFromAccountNumber();
        // The IBAN path never calls CheckBeneficiaryDetailsAsync; its only duplicate check is this
        // local lookup, done only for bank transfers.
        if (StringsHelpers.EqualsCI(NavigationServiceParameters.MoneyTransfer.Method ?? string.Empty, "BANKTRANSFER"))
        {
          // The entered IBAN already carries its country letters, so the stored beneficiary account
          // number is compared against the entered value, case-insensitively.
          BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary byIban = this.GetExistingBeneficiaryByIBAN(iban);
          if (byIban != null)
          {
            // Deleted here only when a match is found; on the review path the list remains as a
            // navigation parameter.
            this.NavigationService.DeleteParameter("ExistingBeneficiaries");
            await this.NavigateToBeneficiarySendMoneyAsync(cancellationToken, byIban);
            return;
          }
        }
        // Mirrors the Pakistan account path: only "IBAN" is passed on, and any earlier
        // "AccountNumber" is removed.
        this.NavigationService.DeleteParameter("AccountNumber");
        this.NavigationService.AddParameter("IBAN", (object) iban);
        await this.ReviewBeneficiaryAsync(cancellationToken);
      }
      catch (Exception ex)
      {
        this.NavigationService.DeleteParameter("IBAN");
        NavigationHelpersCore.DeleteInputDetailsFromNavigationParameters(this.NavigationService, this.Details);
        errorMessage = ex.Message;
        // Passes the message text rather than the exception, with an extra flag whose effect lies
        // in ErrorHandler.
        await this.ErrorHandler.HandleErrorAsync(ex.Message, cancellationToken, null, true);
      }
      finally
      {
        this.LogContinueEvent(errorMessage);
        this.DecrementBusyCounter();
      }
    }

    /// <summary>
    /// Returns the first bank-transfer beneficiary whose stored account number equals the IBAN,
    /// ignoring case; null when the list is empty or nothing matches, with no check of country or
    /// bank name.
    /// </summary>
    private BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary GetExistingBeneficiaryByIBAN(
      string iban)
    {
      BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary beneficiaryByIban = null;
      List<BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary> existingBeneficiaries = this.NavigationService.GetParameter<List<BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary>>("ExistingBeneficiaries");
      if (!EnumerableHelpers.Any<BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary>(existingBeneficiaries, null))
        return beneficiaryByIban;
      foreach (BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary transferBeneficiary in existingBeneficiaries)
      {
        if (StringsHelpers.EqualsCI(transferBeneficiary.TransferMethod, "BANKTRANSFER"))
        {
          // A beneficiary with no BankDetails compares as an empty string, which never matches a
          // non-blank IBAN.
          string beneficiaryAccountNumber = transferBeneficiary.BankDetails?.AccountNumber ?? string.Empty;
          if (!string.IsNullOrWhiteSpace(iban) && StringsHelpers.EqualsCI(iban, beneficiaryAccountNumber))
          {
            beneficiaryByIban = transferBeneficiary;
            break;
          }
        }
      }
      return beneficiaryByIban;
    }

    /// <summary>
    /// Only the first detail whose Type is AccountNumber, IBAN or AccountNumberOrIBAN is changed,
    /// and only space characters are removed; for example "1234 5678" becomes "12345678", while
    /// tabs stay.
    /// </summary>
    private void RemoveSpacesFromAccountNumber()
    {
      foreach (BelteZo.Models.InputDetail detail in this.Details)
      {
        if (detail.Type.Equals("AccountNumber") || detail.Type.Equals("IBAN") || detail.Type.Equals("AccountNumberOrIBAN"))
        {
          detail.Value = detail.Value.Replace(" ", "");
          break;
        }
      }
    }

    /// <summary>
    /// Runs before opening an existing beneficiary, so entry values from this flow do not leak into
    /// the next screens.
    /// </summary>
    private void ClearOldBeneficiaryDetails()
    {
      this.NavigationService.DeleteParameter("MoneyTransferBeneficiaryBankAccount");
      this.NavigationService.DeleteParameter("MoneyTransferBeneficiaryBankDetails");
      this.NavigationService.DeleteParameter("SelectedBeneficiary");
      this.NavigationService.DeleteParameter("MoneyTransferSearchBank");
      this.NavigationService.DeleteParameter("MoneyTransferSearchBankBranch");
      this.NavigationService.DeleteParameter("FirstName");
      this.NavigationService.DeleteParameter("MiddleName");
      this.NavigationService.DeleteParameter("LastName");
      this.NavigationService.DeleteParameter("BankBranches");
      this.NavigationService.DeleteParameter("IBAN");
      this.NavigationService.DeleteParameter("IFSCCode");
      this.NavigationService.DeleteParameter("AccountNumber");
      this.NavigationService.DeleteParameter("AccountNumberOrIBAN");
      // Method lives in a static holder read by both continue paths, so resetting it here affects
      // every later bank-transfer check.
      NavigationServiceParameters.MoneyTransfer.Method = string.Empty;
    }

    /// <summary>
    /// Returns at the first detail with an empty value. For Pakistan with a bank, and when the bank
    /// has length limits, the first non-empty detail alone decides; otherwise every detail must
    /// pass the validator.
    /// </summary>
    private void SetCanContinue()
    {
      if (this.Details == null)
      {
        this.CanContinue = false;
      }
      else
      {
        if (this._inputDetailsValidator == null)
        {
          // The constructor always sets the validator, so this branch is reached only if that
          // assignment changes.
          this.CanContinue = true;
        }
        else
        {
          foreach (BelteZo.Models.InputDetail detail in this.Details)
          {
            if (detail.Value.Length == 0)
            {
              this.CanContinue = false;
              return;
            }
            if (this.SelectedBankDetails != null && StringsHelpers.EqualsCI(this.CountryCode2, "PK"))
            {
              int? valueLength = detail.Value?.Replace(" ", "")?.Length;
              // Reads the first character of the unstripped value; for example "PK36..." needs 24
              // characters, while "1234..." needs the detail's MinLength, and both are capped at
              // 24 after spaces are removed.
              int minLength = char.IsLetter(detail.Value[0]) ? PK_IBAN_LENGTH : detail.MinLength;
              // valueLength has no value when Value is null, and the HasValue test then fails the
              // check.
              if (!(valueLength.GetValueOrDefault() >= minLength & valueLength.HasValue))
              {
                this.CanContinue = false;
                return;
              }
              if (!(valueLength.GetValueOrDefault() <= PK_IBAN_LENGTH & valueLength.HasValue))
              {
                this.CanContinue = false;
                return;
              }
              this.CanContinue = true;
              return;
            }
            if (this.SelectedBankDetails != null && EnumerableHelpers.Any<string>(this.SelectedBankDetails.AccountNumberLimits, null))
            {
              int inputFieldLength = detail.Value.Replace(" ", "").Length;
              bool isLengthAllowed = false;
              // A null type, or any type other than Exact or Range, leaves isLengthAllowed false,
              // which disables Continue.
              MoneyTransferBankSearch.AccountNumberLengthLimitType? lengthLimitType = this.SelectedBankDetails.AccountNumberLengthLimitType;
              if (lengthLimitType.GetValueOrDefault() == MoneyTransferBankSearch.AccountNumberLengthLimitType.Exact & lengthLimitType.HasValue)
              {
                // Exact means AccountNumberLimits lists each allowed length as a string; for
                // example, limits {"10","16"} accept 10 or 16 characters and nothing in between.
                if (!string.IsNullOrWhiteSpace(EnumerableHelpers.First<string>(this.SelectedBankDetails.AccountNumberLimits, item => item == inputFieldLength.ToString())))
                  isLengthAllowed = true;
              }
              else
              {
                lengthLimitType = this.SelectedBankDetails.AccountNumberLengthLimitType;
                if (lengthLimitType.GetValueOrDefault() == MoneyTransferBankSearch.AccountNumberLengthLimitType.Range & lengthLimitType.HasValue)
                {
                  IReadOnlyList<string> accountNumberLimits = this.SelectedBankDetails.AccountNumberLimits;
                  // Range reads the first entry as the minimum and the last as the
                  // maximum, so {"8","12"} accepts 8 through 12. The list order matters, and a
                  // non-numeric entry throws from Convert.ToInt32.
                  int maxLimit = Convert.ToInt32(accountNumberLimits[accountNumberLimits.Count - 1]);
                  int minLimit = Convert.ToInt32(EnumerableHelpers.First<string>(accountNumberLimits, null));
                  if (inputFieldLength >= minLimit && inputFieldLength <= maxLimit)
                    isLengthAllowed = true;
                }
              }
              if (isLengthAllowed)
              {
                this.CanContinue = true;
                return;
              }
              this.CanContinue = false;
              return;
            }
            // Reached only when there is no bank or its limits list is empty; a passing detail
            // lets the loop move to the next one.
            if (!this._inputDetailsValidator.CheckRule(detail))
            {
              this.CanContinue = false;
              return;
            }
          }
          // Every detail passed the empty check and the validator.
          this.CanContinue = true;
        }
      }
    }

    /// <summary>
    /// Stricter than the IBAN lookup: the country, bank name and account number must all match
    /// ignoring case, and both numbers must be non-blank. A blank selected bank name returns null
    /// at once.
    /// </summary>
    private BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary GetIntendedBeneficiaryByAccountNumber(
      string accountNumber)
    {
      BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary byAccountNumber = null;
      List<BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary> existingBeneficiaries = this.NavigationService.GetParameter<List<BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary>>("ExistingBeneficiaries");
      if (EnumerableHelpers.Any<BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary>(existingBeneficiaries, null))
      {
        string bankName = this.SelectedBankDetails?.Name ?? string.Empty;
        if (string.IsNullOrWhiteSpace(bankName))
          return null;
        foreach (BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary transferBeneficiary in existingBeneficiaries)
        {
          if (StringsHelpers.EqualsCI(transferBeneficiary.TransferMethod, "BANKTRANSFER"))
          {
            string beneficiaryAccountNumber = transferBeneficiary.BankDetails?.AccountNumber ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(accountNumber) && !string.IsNullOrWhiteSpace(beneficiaryAccountNumber) && StringsHelpers.EqualsCI(this.CountryCode2, transferBeneficiary.CountryCode2) && StringsHelpers.EqualsCI(bankName, transferBeneficiary.BankDetails.BankName) && StringsHelpers.EqualsCI(accountNumber, beneficiaryAccountNumber))
            {
              byAccountNumber = transferBeneficiary;
              break;
            }
          }
        }
      }
      return byAccountNumber;
    }

    /// <summary>
    /// The review screen relies on the navigation parameters set just before this call.
    /// </summary>
    private async Task ReviewBeneficiaryAsync(CancellationToken cancellationToken)
    {
      await this.NavigateToAsync("MoneyTransferBeneficiaryReview", NavigationLink.Simple);
    }

    private void LogContinueEvent(string errorMessage)
    {
      // Any non-blank message counts as a failure; a false beneficiary check still logs "success".
      string status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";
      // Read after RemoveSpacesFromAccountNumber has run, so the logged number has no spaces.
      string accountNumber = StringsHelpers.EqualsCI(this.CountryCode2, "PK") ? MoneyTransferHelpers.GetDetailValue(this.Details, "AccountNumberOrIBAN") : MoneyTransferHelpers.GetDetailValue(this.Details, "AccountNumber");
      Dictionary<string, string> countryEventParams = new Dictionary<string, string>()
      {
        {
          "Account Number",
          accountNumber ?? string.Empty
        },
        {
          "Status",
          status
        },
        {
          "Error Message",
          errorMessage ?? string.Empty
        }
      };
      Dictionary<string, string> continueEventParams = new Dictionary<string, string>()
      {
        {
          "ScreenName",
          this.NavigationKey
        },
        {
          "Screen Title",
          this.Title
        },
        {
          "Account Number",
          accountNumber ?? string.Empty
        },
        {
          "Status",
          status
        },
        {
          "Error Message",
          errorMessage ?? string.Empty
        }
      };
      this.EventTracker?.Log("v3_mt_continue_button_submit", continueEventParams);
      // Countries IN, PK and PH get their own event keys; every other country uses this default.
      string withReviewKey = "v2_transfer_bankdetails__acno";
      if (StringsHelpers.EqualsCI(this.CountryCode2, "IN"))
        withReviewKey = "v2_transfer_ind_noifsc_acno_next";
      else if (StringsHelpers.EqualsCI(this.CountryCode2, "PK"))
        withReviewKey = "transfer_pak_acno_iban_next";
      else if (StringsHelpers.EqualsCI(this.CountryCode2, "PH"))
        withReviewKey = "v2_transfer_phl_bankdetails_acno_next";
      this.EventTracker?.Log(withReviewKey, countryEventParams);
    }

    private async Task NavigateToBeneficiarySendMoneyAsync(
      CancellationToken cancellationToken,
      BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiary beneficiary)
    {
      // Clears the entry parameters and the transfer method first, then sets only what the next
      // screen needs.
      this.ClearOldBeneficiaryDetails();
      // Approved beneficiaries, and those waiting for profile creation, go straight to sending
      // money; any other status returns to the main screen.
      if (StringsHelpers.EqualsCI(beneficiary.Status, "Approved") || StringsHelpers.EqualsCI(beneficiary.SubStatus, "WaitingForRMTProfileCreation"))
      {
        // Matches the country code with case-sensitive ==, unlike the EqualsCI comparisons used
        // elsewhere in this class.
        BelteZo.Models.Api.Country country = EnumerableHelpers.First<BelteZo.Models.Api.Country>(await this._moneyTransferService.GetMoneyTransferCountriesAsync(cancellationToken), c => c.Code2 == beneficiary.CountryCode2);
        this.NavigationService.AddParameter("SelectedCountry", country);
        this.NavigationService.AddParameter("SelectedBeneficiary", beneficiary);
        await this.NavigateToAsync("MoneyTransferRateSendMoney", NavigationLink.Simple);
      }
      else
        await this.NavigateToAsync("MoneyTransferMain", NavigationLink.Simple);
    }
  }
}
