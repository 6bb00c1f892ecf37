/*
 * Holds the helper logic behind the money-transfer screens. It supplies localized hints for
 * beneficiary input fields and looks up values in input-detail lists. It builds beneficiary
 * requests from values stored under string keys in the navigation parameters service, computes a
 * floored smart-default amount, validates transfers, and routes between transfer screens and story
 * videos. State is shared through those navigation parameters, the static
 * NavigationServiceParameters.MoneyTransfer and Globals.MoneyTransfer holders, and the cached user
 * profile, and services are resolved from Container.Current at call time. Earlier screens must
 * store parameters such as "SelectedCountry" before the request builders read them, and
 * ClearOldMoneyTransferBeneficiaryDetails removes them before a new beneficiary is added. Story
 * videos work by writing MTStoryVideoConfig and then navigating to "MoneyTransferStoriesVideo",
 * which reads it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Api;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.MoneyTransfer.BankSearch;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using BelteZo.Models.Stories;
using Xamarin.Essentials;

namespace BelteZo.Core.Helpers.MoneyTransfer
{
    /// <summary>
    /// Every member is static, so the only instance state is the settable
    /// RemoteConfigurationService and the static parameter holders it reads and writes.
    /// </summary>
    public static class MoneyTransferHelpers
    {
        /// <summary>
        /// Public and settable so it can be assigned from outside; GetMultimediaForStories resolves
        /// it from the container only while it is null and keeps the resolved instance for later
        /// calls.
        /// </summary>
        public static IRemoteConfigurationService RemoteConfigurationService { get; set; }
        
        /// <summary>
        /// Maps an input detail type to its localized label by exact, case-sensitive match, so
        /// "iban" or a null type falls through and yields an empty string.
        /// </summary>
        public static string GetHint(string detailType)
        {
            switch (detailType)
            {
                case "AccountNumber": return LocalizationHelpers.GetString("Account_Number");
                case "IBAN": return LocalizationHelpers.GetString("IBAN");
                case "AccountNumberOrIBAN": return LocalizationHelpers.GetString("AccountNumberOrIBAN");
                case "IFSCCode": return LocalizationHelpers.GetString("IFSC_Code");
                case "FirstName": return LocalizationHelpers.GetString("Name");
                case "MiddleName": return LocalizationHelpers.GetString("Middle_Name");
                case "LastName": return LocalizationHelpers.GetString("Last_Name");
                case "FullName": return LocalizationHelpers.GetString("FullName");
            }

            return string.Empty;
        }

        /// <summary>
        /// A null detail yields null while an unknown type yields an empty string, so callers can
        /// tell a missing detail from an unsupported one.
        /// </summary>
        public static string GetHintWhenFocused(InputDetail detail)
        {
            if (detail == null)
                return null;

            var detailType = detail.Type;

            var countryCode = detail.CountryCode2;

            switch (detailType)
            {
                case "AccountNumber":
                    // Only the exact code "NP" gets the beneficiary-worded example; every other
                    // country code, including null or "np", gets the "YourVariant" text.
                    if (countryCode == "NP")
                        return LocalizationHelpers.GetString("Account_Number_Example_BenefVariant");

                    return LocalizationHelpers.GetString("Account_Number_Example_YourVariant");
                // Both IBAN and the combined account-number-or-IBAN field show the same IBAN
                // example.
                case "IBAN":
                case "AccountNumberOrIBAN": return LocalizationHelpers.GetString("IBAN_Example");

                case "IFSCCode": return LocalizationHelpers.GetString("IFSC_Code_Example");

                case "FirstName": return LocalizationHelpers.GetString("Name_Example");
                case "MiddleName": return LocalizationHelpers.GetString("Middle_Name_Example");
                case "LastName": return LocalizationHelpers.GetString("Last_Name_Example");

                case "FullName": return LocalizationHelpers.GetString("FullName_Example");
            }

            return string.Empty;
        }

        /// <summary>
        /// Scans in list order and returns the Value of the first detail whose Type matches
        /// exactly, so with duplicate types the earliest wins; a null list or no match gives an
        /// empty string.
        /// </summary>
        public static string GetDetailValue(IReadOnlyList<InputDetail> details, string detailType)
        {
            if (details != null)
            {
                foreach (var detail in details)
                {
                    if (detail.Type == detailType)
                        return detail.Value;
                }
            }

            return string.Empty;
        }
        
        /// <summary>
        /// Works like GetDetailValue but matches on FieldCode, for fields defined dynamically
        /// rather than by a fixed Type; null list or no match gives an empty string.
        /// </summary>
        public static string GetDetailValueForDynamicFields(IReadOnlyList<InputDetail> details, string fieldCode)
        {
            if (details != null)
            {
                foreach (var detail in details)
                {
                    if (detail.FieldCode == fieldCode)
                        return detail.Value;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Removes every parameter the add-beneficiary flow writes so a new beneficiary does not
        /// inherit a previous one's bank, branch, names or account values; the navigation service
        /// must not be null.
        /// </summary>
        public static void ClearOldMoneyTransferBeneficiaryDetails(INavigationService navigationService)
        {
            navigationService.DeleteParameter("MoneyTransferBeneficiaryBankAccount");
            navigationService.DeleteParameter("MoneyTransferBeneficiaryBankDetails");
            navigationService.DeleteParameter("MoneyTransferSearchBank");
            navigationService.DeleteParameter("MoneyTransferSearchBankBranch");
            navigationService.DeleteParameter("BankBranches");
            navigationService.DeleteParameter("SelectedBeneficiary");
            navigationService.DeleteParameter("FirstName");
            navigationService.DeleteParameter("MiddleName");
            navigationService.DeleteParameter("LastName");
            navigationService.DeleteParameter("IBAN");
            navigationService.DeleteParameter("IFSCCode");
            navigationService.DeleteParameter("AccountNumber");
            navigationService.DeleteParameter("AccountNumberOrIBAN");
            // Resetting Method matters because BuildMoneyTransferBeneficiaryRequest copies it
            // straight into TransferMethod.
            NavigationServiceParameters.MoneyTransfer.Method = string.Empty;
        }
        
        /// <summary>
        /// Assembles the add-beneficiary request from stored navigation parameters.
        /// "SelectedCountry" must be present, since its Code2 and Name are read without a null
        /// check. Bank and branch are resolved in priority order: a selected bank that requires a
        /// branch, then the IFSC lookup for India, then the IBAN substitution for Pakistan.
        /// </summary>
        public static MoneyTransferBeneficiaryRequest BuildMoneyTransferBeneficiaryRequest(INavigationParametersService navigationParametersService)
        {
            var country = navigationParametersService.GetParameter<Country>("SelectedCountry");

            var countryCode = country.Code2;

            var reason = navigationParametersService.GetParameter<MoneyTransferReason>(
                "MoneyTransferReasons");

            var accountNumber = navigationParametersService.GetParameter<string>("AccountNumber");

            int? branchId = null;

            var bank = navigationParametersService.GetParameter<MoneyTransferBank>(
                "MoneyTransferSearchBank");

            // -1 is the bank id sent when no bank was selected.
            var searchBankId = bank?.Id ?? -1;
            
            // Comparing with true treats a missing bank the same as a bank without branches, so
            // the country-specific branches below still run.
            if (bank?.RequiresBranch == true)
            {
                branchId = navigationParametersService.GetParameter<MoneyTransferBankBranch>(
                    "MoneyTransferSearchBankBranch")?.Id;
            }
            else if (BelteZo.Base.Services.Helpers.StringsHelpers.EqualsCI(countryCode, "IN"))
            {
                // The IFSC path runs only when IFSC text was entered. It then overwrites
                // searchBankId with the bank from "BankBranchFromIFSC", or -1 if that lookup is
                // missing, even when a bank was chosen. For example, a lookup holding BankId 12
                // and BranchId 345 yields BankId 12 and BranchId 345.
                if (!string.IsNullOrWhiteSpace(
                        navigationParametersService.GetParameter<string>("IFSCCode")))
                {
                    var ifscCodeDetails = navigationParametersService
                        .GetParameter<MoneyTransferBankBranchFromIFSC>(
                            "BankBranchFromIFSC");

                    searchBankId = ifscCodeDetails?.BankId ?? -1;
                    branchId = ifscCodeDetails?.BranchId;
                }
            }
            else if (BelteZo.Base.Services.Helpers.StringsHelpers.EqualsCI(countryCode, "PK"))
            {
                // For Pakistan a non-blank IBAN takes the place of the account number; a blank
                // IBAN keeps the stored "AccountNumber".
                var iban =
                    navigationParametersService.GetParameter<string>("IBAN");

                if (!string.IsNullOrWhiteSpace(iban))
                {
                    accountNumber = iban;
                }
            }

            // Removes only space characters, e.g. "1234 5678" becomes "12345678"; accountNumber
            // must be non-null at this point.
            accountNumber = accountNumber.Replace(" ", "");

            var additionalFields = GetAdditionalFields();

            // ReasonId falls back to 8 when no reason was stored, and BranchId stays null unless
            // one of the branches above set it.
            return new MoneyTransferBeneficiaryRequest
            {
                TransferMethod = NavigationServiceParameters.MoneyTransfer.Method,
                ReasonId = reason?.Id ?? 8,
                PersonalDetails = new MoneyTransferBeneficiaryPersonalDetails
                {
                    CountryCode2 = countryCode,
                    FirstName = navigationParametersService.GetParameter<string>("FirstName"),
                    MiddleName = navigationParametersService.GetParameter<string>("MiddleName"),
                    LastName = navigationParametersService.GetParameter<string>("LastName"),
                    CountryName = country.Name,
                    AdditionalFields = additionalFields
                },
                BankDetails = new MoneyTransferBeneficiaryRequestBankDetails
                {
                    AccountNumber = accountNumber,
                    BankId = searchBankId,
                    BranchId = branchId
                }
            };
        }

        /// <summary>
        /// Builds a fixed-shape request with method "DIRECTTRANSFER", reason 8 and country "AE",
        /// carrying only the first name and the space-stripped account number. "AccountNumber" must
        /// be stored, since it is dereferenced directly.
        /// </summary>
        public static MoneyTransferBeneficiaryRequest BuildC3ToC3BeneficiaryRequest(INavigationParametersService navigationParametersService)
        {
            return new MoneyTransferBeneficiaryRequest
            {
                TransferMethod = "DIRECTTRANSFER",
                ReasonId = 8,
                PersonalDetails = new MoneyTransferBeneficiaryPersonalDetails
                {
                    CountryCode2 = "AE",
                    FirstName = navigationParametersService.GetParameter<string>("FirstName"),
                },
                BankDetails = new MoneyTransferBeneficiaryRequestBankDetails
                {
                    AccountNumber = navigationParametersService.GetParameter<string>("AccountNumber").Replace(" ", ""),
                }
            };
        }

        /// <summary>
        /// Returns a one-element list whose FieldCode is the selected transfer method's provider
        /// name (null when ProviderDetails is missing) and whose FieldValue is that method's Id as
        /// text. MoneyTransfer.TransferMethod must be set.
        /// </summary>
        private static IReadOnlyList<AdditionalFields> GetAdditionalFields()
        {
            _ = NavigationServiceParameters.MoneyTransfer.MoneyTransferInputFields;

            var additionalFieldCollection = new List<AdditionalFields>();

            var field = new AdditionalFields
            {
                FieldCode = NavigationServiceParameters.MoneyTransfer.TransferMethod.ProviderDetails?.ProviderName,
                FieldValue = NavigationServiceParameters.MoneyTransfer.TransferMethod.Id.ToString(),
            };

            additionalFieldCollection.Add(field);

            return additionalFieldCollection;
        }

        /// <summary>
        /// Fetches card balance, loyalty details, countries and the cached profile one after
        /// another, asks the service for a smart default, then hands it to the synchronous overload
        /// with the FX rate for the beneficiary's transfer method. A null beneficiary returns
        /// before any service call.
        /// </summary>
        public static async Task UpdateBeneficiarySmartDefaultAsync(MoneyTransferBeneficiary beneficiary, CancellationToken cancellationToken)
        {
            if (beneficiary == null)
                return;

            var moneyTransferService = Container.Current.Resolve<IMoneyTransferService>();
            var usersService = Container.Current.Resolve<IUsersService>();

            var cardBalance = await usersService.GetCardBalanceDetailsAsync(false, cancellationToken);
            var loyaltyDetails = await moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(false, cancellationToken);
            var moneyTransferCountries = await moneyTransferService.GetMoneyTransferCountriesAsync(cancellationToken);
            
            var userProfile = await usersService.GetUserProfileFromCacheAsync(cancellationToken);

            // Missing balance, profile or loyalty data fall back to zero balance, no prior
            // transactions and no loyalty instead of failing the request.
            var smartDefaultRequest = new MoneyTransferSmartDefaultRequest()
            {
                BeneficiaryId = beneficiary.Id,
                UserBalance = cardBalance?.BalanceAmount ?? decimal.Zero,
                HasMoneyTransferTransactions = (userProfile?.MoneyTransferTransactionsCount ?? 0) > 0,
                IsLoyalty = loyaltyDetails?.IsLoyalty ?? false,
            };

            var smartDefault = await moneyTransferService.GetSmartDefaultAsync(smartDefaultRequest, cancellationToken);

            // First returns null if the list has no country with the beneficiary's code, as does a
            // null country list, and the rate then becomes zero.
            var selectedCountry = moneyTransferCountries?.First(c => c.Code2 == beneficiary.CountryCode2);

            // Uses the cash-pickup rate when the beneficiary's method is "CASHPICKUP" in any
            // letter case, otherwise the bank-transfer rate. With no country or no rates the rate
            // is 0, which makes a "Receive" default fall back to the fixed send default.
            var fxRate = selectedCountry?.Rates == null
                ? decimal.Zero
                : beneficiary.TransferMethod.EqualsCI("CASHPICKUP")
                    ? selectedCountry.Rates.CashPickupRate
                    : selectedCountry.Rates.BankTransferRate;

            UpdateBeneficiarySmartDefault(smartDefault, fxRate);
        }

        /// <summary>
        /// Applies a 25 AED floor to the smart default and stores the result in
        /// MoneyTransfer.BeneficiarySmartDefault. A null response, a response without Amount, or a
        /// "Receive" default with a rate of 0 or less is replaced by GetDefaultSmartDefault. Types
        /// other than "Send" and "Receive" are stored unchanged.
        /// </summary>
        public static void UpdateBeneficiarySmartDefault(MoneyTransferSmartDefaultResponse smartDefault, decimal fxRate)
        {
            // Floor expressed in AED; it matches the 25 used by GetDefaultSmartDefault.
            var smartDefaultAmountInAed = 25;

            if (smartDefault?.Amount == null ||
                (smartDefault.Type.EqualsCI("Receive") && fxRate <= decimal.Zero))
            {
                smartDefault = GetDefaultSmartDefault();
            }

            if (smartDefault.Type.EqualsCI("Send"))
            {
                // Send amounts are in AED, so the floor applies directly; e.g. 10 becomes 25 and
                // 40 stays 40.
                smartDefault.Amount.Amount = Math.Max(smartDefault.Amount.Amount, (decimal)smartDefaultAmountInAed);
            }
            else if (smartDefault.Type.EqualsCI("Receive"))
            {
                // Receive amounts are in the destination currency, so the floor is converted by
                // fxRate. With a rate of 3.0 the floor is 75: 50 becomes 75 and 100 stays 100.
                smartDefault.Amount.Amount = Math.Max(smartDefault.Amount.Amount,
                    (decimal)smartDefaultAmountInAed * fxRate);
            }

            NavigationServiceParameters.MoneyTransfer.BeneficiarySmartDefault = smartDefault;
        }

        /// <summary>
        /// Builds a new instance on every call, so raising its Amount at the floor step never
        /// changes a shared object.
        /// </summary>
        private static MoneyTransferSmartDefaultResponse GetDefaultSmartDefault()
        {
            return new MoneyTransferSmartDefaultResponse()
            {
                Amount = new TransactionAmount()
                {
                    Amount = new decimal(25),
                    Currency = "AED",
                },
                Type = "Send",
            };
        }

        /// <summary>
        /// Handles a tap on a beneficiary. Every exception is caught and logged, so callers never
        /// see a failure. A null or unapproved beneficiary returns silently. A transactable one
        /// stores its country, requests a smart default and opens either a story video or the
        /// send-money rate screen. Otherwise a dialog explains the failure reason.
        /// </summary>
        public static async Task ExecuteSelectBeneficiaryCommandAsync(UserProfile userProfile,
            MoneyTransferBeneficiary beneficiary, MoneyTransferLoyaltyDetails loyaltyDetails,
            IReadOnlyList<MoneyTransferBeneficiary> beneficiaries, CancellationToken cancellationToken)
        {
            try
            {
                if (beneficiary == null)
                    return;

                var dialogService = Container.Current.Resolve<IDialogService>();
                var moneyTransferService = Container.Current.Resolve<IMoneyTransferService>();
                var usersService = Container.Current.Resolve<IUsersService>();
                var navigationService = Container.Current.Resolve<INavigationService>();

                // The selection event is logged before the approval check, so unapproved
                // beneficiaries are counted too.
                LogSelectBeneficiary(beneficiary, beneficiaries);

                // A beneficiary counts as approved by Status "Approved" or by SubStatus
                // "WaitingForRMTProfileCreation", both compared case-insensitively.
                var isBeneficiaryApproved = beneficiary.Status.EqualsCI("Approved") ||
                                            beneficiary.SubStatus.EqualsCI(
                                                "WaitingForRMTProfileCreation");
                if (!isBeneficiaryApproved)
                {
                    return;
                }

                // Proceeding needs both the transactable flag and a failure reason of None; any
                // other combination goes to the dialog branch.
                if (beneficiary.CanPerformTransaction && beneficiary.TransactionFailureReason.Equals(
                        TransactionFailureReasons.None))
                {
                    var countries = await moneyTransferService?.GetMoneyTransferCorridorsAsync(cancellationToken);
                    // First returns null when the corridor list lacks the beneficiary's country.
                    // A null SelectedCountry is then passed on and the flow goes on.
                    var selectedCountry = countries?.First(c => c.Code2 == beneficiary.CountryCode2);
                    // Stored before navigating so the rate screen can read "SelectedCountry".
                    navigationService.AddParameter("SelectedCountry", selectedCountry);

                    var cardBalance = await usersService?.GetCardBalanceDetailsAsync(false, cancellationToken);
                    var smartDefaultRequest = new MoneyTransferSmartDefaultRequest()
                    {
                        BeneficiaryId = beneficiary.Id,
                        UserBalance = cardBalance?.BalanceAmount ?? decimal.Zero,
                        HasMoneyTransferTransactions = (userProfile?.MoneyTransferTransactionsCount ?? 0) > 0,
                        IsLoyalty = loyaltyDetails?.IsLoyalty ?? false,
                    };

                    await moneyTransferService?.GetSmartDefaultAsync(smartDefaultRequest, cancellationToken);

                    // When a story video is shown this method stops here, so it does not open the
                    // rate screen itself.
                    if (await LoadMTStoriesIfEligible(
                        "MoneyTransfer_SendMoney"))
                        return;

                    await navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                        "MoneyTransferRateSendMoney", NavigationLink.Simple);
                }
                else
                {
                    // Only three failure reasons show a dialog; any other reason, or None with
                    // CanPerformTransaction false, returns with no message.
                    if (beneficiary.TransactionFailureReason.Equals(TransactionFailureReasons.InvalidBeneficiaryName))
                    {
                        await dialogService?.ShowAsync(
                            LocalizationHelpers.GetError("MoneyTransfer_SelectBeneficiary_InvalidName", true),
                            LocalizationHelpers.GetString("CTA_Ok"), cancellationToken);
                    }
                    else if (beneficiary.TransactionFailureReason.Equals(TransactionFailureReasons.InvalidBeneficiaryAccountNumber))
                    {
                        await dialogService?.ShowAsync(
                            LocalizationHelpers.GetError(
                                "MoneyTransfer_SelectBeneficiary_InvalidAccountNumber", true),
                            LocalizationHelpers.GetString("CTA_Ok"), cancellationToken);
                    }
                    else if (beneficiary.TransactionFailureReason.Equals(TransactionFailureReasons.InvalidIfscCode))
                    {
                        await dialogService?.ShowAsync(
                            LocalizationHelpers.GetError("MoneyTransfer_SelectBeneficiary_InvalidIFSCCode", true),
                            LocalizationHelpers.GetString("CTA_Ok"), cancellationToken);
                    }
                }
            }
            catch (Exception exception)
            {
                MonitoringHelpers.LogError(exception);
            }
        }

        /// <summary>
        /// Starts adding a beneficiary. It stops when the beneficiary limit is reached, logs the
        /// attempt, and then goes straight to method selection when the user's nationality maps to
        /// a corridor, otherwise to country selection. Exceptions are caught and logged.
        /// </summary>
        public static async Task ExecuteAddBeneficiaryCommandAsync(UserProfile userProfile,
            IReadOnlyList<MoneyTransferBeneficiary> beneficiaries, CancellationToken cancellationToken)
        {
            try
            {
                var navigationService = Container.Current.Resolve<INavigationService>();
                var dialogService = Container.Current.Resolve<IDialogService>();
                var moneyTransferService = Container.Current.Resolve<IMoneyTransferService>();

                // Runs first because it may already show the limit dialog and navigate to the edit
                // screen, after which this flow must not continue.
                if (await CheckIfBeneficiariesLimitReachedAsync(cancellationToken))
                    return;

                var countries = await moneyTransferService?.GetMoneyTransferCorridorsAsync(cancellationToken);
                // Matches on the three-letter code, because Nationality is compared with Code3.
                // First returns null when there is no match, so the user is sent to pick a
                // country.
                var selectedCountry = countries?.First(c => c.Code3 == userProfile?.Nationality);

                // The logged country falls back to the raw nationality code when no corridor
                // matched.
                var countryName = selectedCountry?.Name ?? userProfile?.Nationality;

                MonitoringHelpers.LogEvent("transfer_add_benef", new Dictionary<string, string>
                {
                    ["Country"] = countryName,
                    ["Beneficiary Count"] = beneficiaries?.Count.ToString(),
                    ["MarketingPlatformName"] = Globals.MarketingPlatformName,
                });

                // Set before either navigation so the next screen knows which kind of transfer it
                // is choosing a country for.
                NavigationServiceParameters.SelectCountryTransferType = "MoneyTransferBeneficiary";

                // Both a nationality and a matching corridor are required to skip country
                // selection.
                if (!string.IsNullOrWhiteSpace(userProfile?.Nationality)&& selectedCountry != null)
                {
                    navigationService?.AddParameter("SelectedCountry",
                        selectedCountry);

                    // Local time when the add flow started.
                    Globals.MoneyTransfer.AddBeneficiaryStartTime = DateTime.Now;

                    await navigationService?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,"MoneyTransferSelectMethod", NavigationLink.Simple);
                }
                else
                {
                    // Records the origin before opening country selection.
                    NavigationServiceParameters.CountrySelectionOrigin = "MoneyTransferBeneficiaries";

                    await navigationService?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                        "MoneyTransferCountrySelection", NavigationLink.Simple);
                }
            }
            catch (Exception exception)
            {
                MonitoringHelpers.LogError(exception);
            }
        }

        /// <summary>
        /// Runs only on Android, and only for users in group "A" of the "RepeatTransfer"
        /// experiment. First returns null when the "MoneyTransfer" group or that experiment is
        /// missing, and the method then returns without doing anything.
        /// </summary>
        internal static async Task UpdateRepeatTransfersAsync(CancellationToken cancellationToken)
        {
            if (Globals.DevicePlatform != DevicePlatform.Android)
                return;

            var usersService = Container.Current.Resolve<IUsersService>();
            var navigationService = Container.Current.Resolve<INavigationService>();
            var moneyTransferService = Container.Current.Resolve<IMoneyTransferService>();

            var userProfile = await usersService?.GetUserProfileFromCacheAsync(cancellationToken);

            var experimentGroup = userProfile?.ExperimentGroups
                ?.First(group => group.FeatureName.EqualsCI("MoneyTransfer"))
                ?.Experiments
                ?.First(experiment => experiment.Name.EqualsCI("RepeatTransfer"));

            if (experimentGroup == null || !experimentGroup.GroupCode.EqualsCI("A"))
                return;

            // A balance cached under "RepeatTransferCardBalanceCache" is preferred; the service is
            // asked only when none is stored.
            var cardBalance = navigationService?.GetParameter<CardBalanceDetails>("RepeatTransferCardBalanceCache");

            if (cardBalance == null)
                cardBalance = await usersService?.GetCardBalanceDetailsAsync(false, cancellationToken);

            // Without any balance the repeat-transfer request is skipped.
            if (cardBalance != null)
            {
                var balance = cardBalance?.BalanceAmount ?? decimal.Zero;

                await moneyTransferService?.GetRepeatTransfersAsync(true, balance, cancellationToken);
            }
        }

        /// <summary>
        /// Asks the service to validate a send amount in AED for the current user and the
        /// "SelectedBeneficiary" parameter. A null response returns false. Otherwise the response's
        /// summaries and first-transfer flags are stored for the summary screen and its Successful
        /// value is returned.
        /// </summary>
        internal static async Task<bool> AssertTransferAmountIsUnderMaxLimitAsync(decimal sendAmount,
            Corridor country, CancellationToken cancellationToken,
            MoneyTransferLiveRates rates = null)
        {
            var usersService = Container.Current.Resolve<IUsersService>();
            var navigationService = Container.Current.Resolve<INavigationService>();
            var moneyTransferService = Container.Current.Resolve<IMoneyTransferService>();

            var userProfile = await usersService?.GetUserProfileFromCacheAsync(cancellationToken);
            var selectedBeneficiary =
                navigationService?.GetParameter<MoneyTransferBeneficiary>("SelectedBeneficiary");

            var checkLimitRequest = new MoneyTransferValidateRequest
            {
                UserId = userProfile?.Id,
                
                BeneficiaryId = selectedBeneficiary?.Id,
                SendAmount = new TransactionAmount
                {
                    Amount = sendAmount,
                    Currency = "AED",
                },        
            };

            // Converted amount, rate and fee are sent only when live rates are supplied; otherwise
            // those request fields stay unset.
            if (rates != null)
            {
                checkLimitRequest.ConvertedAmount = rates.ConvertedAmount;
                checkLimitRequest.Rate = rates.Rate;
                checkLimitRequest.Fee = rates.Fee;
            }

            var validateTransferResponse =
                await moneyTransferService.ValidateMoneyTransferAsync(checkLimitRequest, cancellationToken);

            if (validateTransferResponse != null)
            {
                // These parameters are stored even when Successful is false.
                navigationService?.AddParameter("SummaryBeneficiaryDetails", validateTransferResponse.BeneficarySummary);
                navigationService?.AddParameter("SummaryTransferDetails", validateTransferResponse.TransferSummary);
                navigationService?.AddParameter("SendAmount", checkLimitRequest.SendAmount);
                navigationService?.AddParameter("IsFirstTransfer", validateTransferResponse.IsFirstTransfer);
                navigationService?.AddParameter("IsFirstTransferForBeneficiary", validateTransferResponse.IsFirstTransferForBeneficiary);

                return validateTransferResponse.Successful;
            }

            return false;
        }

        /// <summary>
        /// Returns whether the user already has the maximum number of beneficiaries.
        /// Direct-transfer beneficiaries do not count. If any exception occurs it logs and returns
        /// false, so the add flow goes on.
        /// </summary>
        private static async Task<bool> CheckIfBeneficiariesLimitReachedAsync(CancellationToken cancellationToken)
        {
            try
            {
                var navigationService = Container.Current.Resolve<INavigationService>();
                var dialogService = Container.Current.Resolve<IDialogService>();
                var moneyTransferService = Container.Current.Resolve<IMoneyTransferService>();

                var beneficiaries = await moneyTransferService?.GetMoneyTransferBeneficiariesAsync(cancellationToken, null);

                // Example: 20 bank or cash beneficiaries plus 3 "DIRECTTRANSFER" ones count as 20,
                // which reaches the limit.
                var beneficiaryCount = beneficiaries?.Count(b =>
                    !b.TransferMethod.EqualsCI("DIRECTTRANSFER")) ?? 0;

                var limitReached = beneficiaryCount >= 20;

                // The dialog is shown only when the limit is reached; an Ok response clears stale
                // add-beneficiary parameters and opens the edit screen.
                if (limitReached && (await dialogService?.ShowAsync(null,
                        LocalizationHelpers.GetError("MoneyTransfer_AddBeneficiary_LimitReached", true),
                        LocalizationHelpers.GetString("CTA_NotNow"),
                        LocalizationHelpers.GetString("CTA_Delete"),
                        false, cancellationToken))
                    is DialogResponse.Ok)
                {
                    ClearOldMoneyTransferBeneficiaryDetails(navigationService);
                    await navigationService?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                        "EditBeneficiaries", NavigationLink.Simple);
                }

                // Returned whatever the user chose, so the caller stops adding once the limit is
                // reached.
                return limitReached;
            }
            catch (Exception ex)
            {
                MonitoringHelpers.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Logs the selection event; beneficiary must be non-null because CountryCode2 is read
        /// without a null check. The count entry is null when the list is null.
        /// </summary>
        private static void LogSelectBeneficiary(MoneyTransferBeneficiary beneficiary,
            IReadOnlyList<MoneyTransferBeneficiary> beneficiaries)
        {
            var dataDictionary = new Dictionary<string, string>
            {
                ["Beneficiary Country"] = beneficiary.CountryCode2,
                ["Bank Name"] = beneficiary?.BankDetails?.BankName ?? string.Empty,
                ["Branch Name"] = beneficiary?.BankDetails?.BankBranchName ?? string.Empty,
                ["Transfer Type"] = beneficiary?.TransferMethod ?? string.Empty,
                ["Beneficiary Count"] = beneficiaries?.Count.ToString(),
                ["MarketingPlatformName"] = Globals.MarketingPlatformName,
            };

            MonitoringHelpers.LogEvent("transfer_benef", dataDictionary);
        }

        /// <summary>
        /// Splits the PIN into blocks of four characters separated by single spaces, with no
        /// trailing space. Blank input gives an empty string.
        /// </summary>
        public static string GetFormattedCashPickupPin(string cashPickupPin)
        {
            if (string.IsNullOrWhiteSpace(cashPickupPin))
                return string.Empty;

            var numberOfDigitsInBlock = 4;

            var stringBuilder = new StringBuilder();

            // Trace for "1234567890": i=0 appends "1234" and a space, i=4 appends "5678" and a
            // space, and i=8 appends the remaining "90", giving "1234 5678 90".
            for (var i = 0; i < cashPickupPin.Length; i += numberOfDigitsInBlock)
            {
                var remainingLength = cashPickupPin.Length - i;
                var substringLength = Math.Min(numberOfDigitsInBlock, remainingLength);

                stringBuilder.Append(cashPickupPin.Substring(i, substringLength));

                // A space follows a block only when more characters come after it.
                if (i + numberOfDigitsInBlock < cashPickupPin.Length)
                {
                    stringBuilder.Append(" ");
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Awaits a cached profile read before opening the summary screen; the returned profile is
        /// not used here.
        /// </summary>
        public static async Task NavigateToMoneyTransferSummaryScreenAsync(CancellationToken cancellationToken)
        {
            var navigationService = Container.Current.Resolve<INavigationService>();

            var usersService = Container.Current.Resolve<IUsersService>();
            
            await usersService?.GetUserProfileFromCacheAsync(cancellationToken);

            await navigationService?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                "MoneyTransferSummary", NavigationLink.Simple);
        }

        /// <summary>
        /// Keeps the cached profile's beneficiary count in step, only while MT stories are enabled.
        /// With a list the count is set to its size, and saving is skipped when it already matches.
        /// Without a list the count goes up by one. The cached profile must be non-null.
        /// </summary>
        internal static async Task UpdateMTInternationalBeneficiaryCountLocally(CancellationToken cancellationToken, IReadOnlyList<MoneyTransferBeneficiary> beneficiaries = null)
        {
            if (!NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
                return;

            var usersService = Container.Current.Resolve<IUsersService>();
            
            var userProfile = await usersService.GetUserProfileFromCacheAsync(cancellationToken);

            if (beneficiaries != null)
            {
                var beneficiaryCount = beneficiaries.Count;

                if (userProfile.MTInternationalBeneficiaryCount == beneficiaryCount)
                    return;

                userProfile.MTInternationalBeneficiaryCount = beneficiaryCount;
            }
            else
            {
                userProfile.MTInternationalBeneficiaryCount++;
            }

            await usersService.SaveUserProfileToCacheAsync(userProfile, cancellationToken);
        }

        /// <summary>
        /// Shows a story video from a help tap. The help event is logged first, even when no video
        /// follows. It returns when the identifier is blank or no story multimedia is loaded.
        /// </summary>
        internal static async Task ExecuteNavigateToVideoHelpPageCommandAsync(string identifier, string screenTitle)
        {
            var dataDictionary = new Dictionary<string, string>
            {
                ["Screen Title"] = screenTitle
            };

            MonitoringHelpers.LogEvent("v3_mt_stories_help", dataDictionary);

            if (string.IsNullOrWhiteSpace(identifier) || !NavigationServiceParameters.MoneyTransfer.MTStoriesMultimedia.Any())
                return;

            var navigationService = Container.Current.Resolve<INavigationService>();

            // Set before the config is built so GetVideoConfigForMTStories fills Identifier rather
            // than NextIdentifier.
            NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick = true;

            // Navigation happens only when a config was produced, i.e. matching multimedia exists.
            NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig = await GetVideoConfigForMTStories(identifier, true, true, false);

            if (NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig != null)
                await navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                    "MoneyTransferStoriesVideo", NavigationLink.Simple);
        }

        /// <summary>
        /// Builds the player config for a story, or null for a blank identifier or no multimedia.
        /// canClose with closeInEnd gives both modes, closeInEnd alone gives CloseInEnd, and
        /// showCTA counts only when closeInEnd is false. All three false leaves the modes null.
        /// </summary>
        internal static async Task<StoryVideoConfig> GetVideoConfigForMTStories(string identifier, bool closeInEnd = true, bool canClose = false, bool showCTA = false)
        {
            if (string.IsNullOrWhiteSpace(identifier))
                return null;

            var multimedia = await GetMultimediaForStories(identifier);

            if (multimedia == null)
                return null;

            VideoPlayerModes[] playerModes = null;

            if (canClose & closeInEnd)
                playerModes = new[] { VideoPlayerModes.CanClose, VideoPlayerModes.CloseInEnd };
            else if (closeInEnd)
                playerModes = new[] { VideoPlayerModes.CloseInEnd };
            else if (showCTA)
                playerModes = new[] { VideoPlayerModes.ShowCTA };

            // The help-click flag decides which of Identifier and NextIdentifier gets the
            // identifier; the other stays empty.
            return new StoryVideoConfig()
            {
                Identifier = NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick == true ? identifier : string.Empty,
                NextIdentifier = NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick == false ? identifier : string.Empty,
                IsAutoPlay = true,
                Url = multimedia.Url,
                VideoPlayerModes = playerModes,
            };
        }

        /// <summary>
        /// Picks the story multimedia entry for an identifier from MTStoriesMultimedia, matching
        /// the current culture as well when the remote flag is on.
        /// </summary>
        private static async Task<Multimedia> GetMultimediaForStories(string identifier)
        {
            if (RemoteConfigurationService == null)
                RemoteConfigurationService = Container.Current.Resolve<IRemoteConfigurationService>();

            // When the remote flag is on, the video must also match the current culture. First
            // returns null when no matching entry exists, and then no story video is shown.
            var enableVideoRemoteConfig = RemoteConfigurationService?.GetBooleanAsync(FirebaseRemoteConfiguration.GetKey("enable_stories_video_language_scaling", true), false);

            // The remote flag defaults to false, which selects matching by identifier alone.
            if (await enableVideoRemoteConfig)
            {
                return NavigationServiceParameters.MoneyTransfer.MTStoriesMultimedia.First(x => x.Identifier == identifier && x.Language == LocalizationHelpers.CurrentCulture);
            }
            else
            {
                return NavigationServiceParameters.MoneyTransfer.MTStoriesMultimedia.First(x => x.Identifier == identifier);
            }
        }

        /// <summary>
        /// Tries to show a story video for an identifier and returns true only after navigating to
        /// it, so callers skip their own navigation. The two personal-detail identifiers never load
        /// a story. The video uses CloseInEnd only and opens modally unless isModelNavigation is
        /// false.
        /// </summary>
        internal static async Task<bool> LoadMTStoriesIfEligible(string identifier, bool isModelNavigation = true)
        {
            if(identifier.EqualsCI("AddBeneficiary_PersonalDetail") || identifier.EqualsCI("AddBeneficiary_PersonalDetail_Experiment"))
                return false;

            if (!string.IsNullOrWhiteSpace(identifier) && NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig = await GetVideoConfigForMTStories(identifier, true, false, false);

                if (NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig == null)
                    return false;

                var navigationService = Container.Current.Resolve<INavigationService>();

                await navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                    "MoneyTransferStoriesVideo", isModelNavigation ? NavigationLink.Modal : NavigationLink.Simple);

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A missing profile is not eligible. Group "A" needs the feature enabled, an expiry in the
        /// future and zero transfers. Other groups ignore the expiry date. A null expiry makes the
        /// group "A" comparison false.
        /// </summary>
        public static async Task<bool> GetFreeTransferExpiryEligibility(CancellationToken cancellationToken)
        {
            var usersService = Container.Current.Resolve<IUsersService>();

            var userProfile = await usersService?.GetUserProfileFromCacheAsync(cancellationToken);

            if (userProfile is null)
                return false;

            if (Globals.MoneyTransfer.FreeTransferExpiryExperimentGroup.EqualsCI("A"))
                return Globals.MoneyTransfer.IsFreeTransferExpiryEnabled &&
                       Globals.MoneyTransfer.FreeTransferExpiryDate > DateTime.Now &&
                       userProfile.MoneyTransferTransactionsCount == 0;

            return Globals.MoneyTransfer.IsFreeTransferExpiryEnabled &&
                   userProfile.MoneyTransferTransactionsCount == 0;
        }

        /// <summary>
        /// Returns null without an expiry date or outside group "A". Otherwise formats whole days
        /// and the hh:mm:ss remainder; 1 day 2 h 3 min 4 s left gives 1 and "02:03:04".
        /// </summary>
        public static string GetFreeTransferExpiryTimerText()
        {
            if (Globals.MoneyTransfer.FreeTransferExpiryDate == null || !Globals.MoneyTransfer.FreeTransferExpiryExperimentGroup.EqualsCI("A"))
                return null;

            var timeDifference = Globals.MoneyTransfer.FreeTransferExpiryDate.Value - DateTime.Now;

            return string.Format(LocalizationHelpers.GetString("FreeTransferTimerText"), timeDifference.Days,
                timeDifference.ToString(@"hh\:mm\:ss"));
        }

        /// <summary>
        /// Records a completed transfer in the cached profile. The count rises by one whether or
        /// not it succeeded, and the has-transactions flag takes isTransactionSuccess. The cached
        /// profile must be non-null.
        /// </summary>
        internal static async Task UpdateMtTransactionsPropertiesInUserProfile(CancellationToken cancellationToken, bool isTransactionSuccess = true)
        {
            var usersService = Container.Current.Resolve<IUsersService>();

            var userProfile = await usersService.GetUserProfileFromCacheAsync(cancellationToken);

            userProfile.HasMoneyTransferTransactions = isTransactionSuccess;
            userProfile.MoneyTransferTransactionsCount++;

            await usersService.SaveUserProfileToCacheAsync(userProfile, cancellationToken);
        }

        /// <summary>
        /// Inserts "-culture" before ".mp4" and drops anything after it; with culture "ar",
        /// "clip.mp4" becomes "clip-ar.mp4", and "clip" with no extension becomes "clip-en.mp4"
        /// under the default culture.
        /// </summary>
        internal static string GetVideoUrlBasedOnLanguageForExperiment(string url, string culture = "en")
        {
            var urlSplit = url?.Split(".mp4");

            if (urlSplit.Any())
                return $"{urlSplit[0]}-{culture}.mp4";

            return url;
        }

        /// <summary>
        /// Group "A" depends only on the enabled flag; other groups also need the incentive expiry
        /// to be in the future.
        /// </summary>
        public static bool GetGoldIncentiveEligibility()
        {
            if (Globals.MoneyTransfer.GoldIncentiveExperimentGroup.EqualsCI("A"))
                return Globals.MoneyTransfer.IsGoldIncentiveEnabled;

            return Globals.MoneyTransfer.IsGoldIncentiveEnabled &&
                   Globals.MoneyTransfer.GoldIncentiveExpiryDate > DateTime.Now;
        }
    }
}
