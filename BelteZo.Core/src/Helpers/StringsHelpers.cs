/*
 * Turns validators, validity durations, phone numbers, country codes and money transfer status
 * steps into display text, mostly by looking up localized strings through
 * LocalizationHelpers.GetString. Each method is a stateless mapping from its input alone. Input it
 * does not recognize falls back to an empty string, to the input itself, or to a status-based
 * default, as described on each method.
 */
using System;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Helpers
{
    public static class StringsHelpers
    {
        /// <summary>
        /// Matches on the validator's runtime type to pick a password-criteria resource and fills
        /// its placeholders from that validator's limits. Any other validator type, or null,
        /// matches no case and gives "".
        /// </summary>
        public static string GetValidatorErrorName(this IValidator validator)
        {
            var localizedErrorMessage = "";

            switch (validator)
            {
                case StringLengthValidator stringLengthValidator:
                    // {0} receives MinLength and {1} receives MaxLength, so the localized text
                    // must use those indexes for the values to land in the right place.
                    localizedErrorMessage = string.Format(LocalizationHelpers.GetString("CreateAccount_Password_Min_Max_Length_Criteria"), stringLengthValidator.MinLength, stringLengthValidator.MaxLength);
                    break;

                case NumericCharMinCountValidator numberCountValidator:
                    // The single placeholder {0} receives the minimum count of numeric characters;
                    // the letter case below works the same way with LetterMinCount.
                    localizedErrorMessage = string.Format(LocalizationHelpers.GetString("CreateAccount_Password_Number_Criteria"), numberCountValidator.NumericCharMinCount);
                    break;

                case LetterMinCountValidator letterCountValidator:
                    localizedErrorMessage = string.Format(LocalizationHelpers.GetString("CreateAccount_Password_Letter_Criteria"), letterCountValidator.LetterMinCount);
                    break;
            }
            return localizedErrorMessage;
        }

        /// <summary>
        /// Formats the full month name and four-digit year in the current culture, followed by a
        /// colon; a date in March gives "March &lt;year&gt;:".
        /// </summary>
        public static string GetLongFormatMonthAndYear(DateTime date)
        {
            return string.Format("{0:MMMM} {1:yyyy}:", date, date);
        }

        /// <summary>
        /// Reads a validity duration of the form "P&lt;n&gt;D". Splitting "P30D" on 'P' and 'D'
        /// gives ["", "30", ""], so element 1 is the day count and the result is "30 " plus the
        /// localized days word. Text containing neither letter splits into one element and returns
        /// "", and null or whitespace returns "" before the split.
        /// </summary>
        public static string GetFormattedValidityInDays(string validity)
        {
            if (string.IsNullOrWhiteSpace(validity))
            {
                return string.Empty;
            }
            string[] splitValidity = validity.Split(new[] { 'P', 'D' });
            string validityValue = string.Empty;
            if (splitValidity?.Length > 1)
            {
                validityValue =
                    splitValidity[1] + " " + LocalizationHelpers.GetString("MobileRecharge_BundleDetails_Days");
            }
            return validityValue;
        }

        /// <summary>
        /// Makes sure a number starts with '+': "00123" becomes "+123", "123" becomes "+123" and
        /// "+123" is returned as is. Null, empty or whitespace input is returned unchanged.
        /// </summary>
        public static string FormatUserPhoneNumberForDisplay(this string phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
                return phoneNumber;

            string formattedNumber = phoneNumber;
            if (formattedNumber.StartsWith("00"))
            {
                // TrimStart removes every leading zero, not just two, so "000123" also becomes
                // "+123".
                formattedNumber = formattedNumber.TrimStart('0');
                formattedNumber = "+" + formattedNumber;
            }
            else if (!formattedNumber.StartsWith("+"))
            {
                formattedNumber = "+" + formattedNumber;
            }

            return formattedNumber;
        }

        /// <summary>
        /// Accepts either the two-letter or three-letter code for each listed country and returns
        /// its localized name. Matching is exact and case-sensitive, so "in" or any unlisted code,
        /// including null, is returned unchanged.
        /// </summary>
        public static string GetCountryNameFromCountryCode(string code)
        {
            string countryName = code;
            switch (code)
            {
                // India
                case "IN":
                case "IND":
                    countryName = LocalizationHelpers.GetString("Country_India");
                    break;

                // Pakistan
                case "PK":
                case "PAK":
                    countryName = LocalizationHelpers.GetString("Country_Pakistan");
                    break;

                // Philippines
                case "PH":
                case "PHL":
                    countryName = LocalizationHelpers.GetString("Country_Phillipines");
                    break;

                // Nepal
                case "NP":
                case "NPL":
                    countryName = LocalizationHelpers.GetString("Country_Nepal");
                    break;

                // Sri Lanka
                case "LK":
                case "LKA":
                    countryName = LocalizationHelpers.GetString("Country_SriLanka");
                    break;

                // Bangladesh
                case "BD":
                case "BGD":
                    countryName = LocalizationHelpers.GetString("Country_Bangladesh");
                    break;

                // United Arab Emirates
                case "AE":
                case "UAE":
                    countryName = LocalizationHelpers.GetString("Country_UnitedArabEmirates");
                    break;
            }
            return countryName;
        }

        /// <summary>
        /// Maps the step's Message key to a localized transfer status text. Several failure keys
        /// share the generic failed text, and keys ending in "_R" map to reversed wording. An
        /// unrecognized Message falls back to a text chosen by Status, and if Status is also
        /// unrecognized the raw Message is returned.
        /// </summary>
        public static string GetMoneyTransferStatusMessage(MoneyTransferStatusStep statusStep)
        {
            string message = string.Empty;
            // A null step makes the switch value null, which matches no case and goes to default.
            switch (statusStep?.Message)
            {
                // Correct Message - UM_TransferStarted
                case "UM_TransferStarted":
                    message = LocalizationHelpers.GetString("UM_TransferStarted");
                    break;
                // Correct Message - UM_SuccessfulTransfer
                case "UM_SuccessfulTransfer":
                    message = LocalizationHelpers.GetString("UM_SuccessfulTransfer");
                    break;
                // Correct Message - UM_TransferPending
                case "UM_TransferPending":
                    message = LocalizationHelpers.GetString("UM_TransferPending");
                    break;
                // Correct Message - UM_WaitingForSuspiciousTransactionAuthorization
                case "UM_WaitingForSuspiciousTransactionAuthorization":
                    message = LocalizationHelpers.GetString("UM_WaitingForSuspiciousTransactionAuthorization");
                    break;
                // Correct Message - UM_WaitingForCorrespondentBankAuthorization
                case "UM_WaitingForCorrespondentBankAuthorization":
                    message = LocalizationHelpers.GetString("UM_WaitingForCorrespondentBankAuthorization");
                    break;
                //Correct Message - UM_TransferFailed
                case "UM_TransferFailed":
                // These three keys share the generic failed text with UM_TransferFailed instead of
                // having their own.
                case "UM_TransferFailedButWillBeReversed":
                case "UM_IncorrectPurposeCode":
                case "UM_TransferPendingReverse": //Equivalent To Failed
                    message = LocalizationHelpers.GetString("UM_TransferFailed");
                    break;
                // Correct Message - UM_TransferFailedInsufficientFunds
                case "UM_TransferFailedInsufficientFunds":
                    message = LocalizationHelpers.GetString("UM_TransferFailedInsufficientFunds");
                    break;
                // Correct Message - UM_InvalidBeneficiaryAccountNumber
                case "UM_InvalidBeneficiaryAccountNumber":
                    message = LocalizationHelpers.GetString("UM_InvalidBeneficiaryAccountNumber");
                    break;
                // Correct Message - UM_AccountFrozen
                case "UM_AccountFrozen":
                    message = LocalizationHelpers.GetString("UM_AccountFrozen");
                    break;
                // Correct Message - UM_InvalidIfscCode
                case "UM_InvalidIfsCode":
                    message = LocalizationHelpers.GetString("UM_InvalidIfscCode");
                    break;
                // Correct Message - UM_BeneficiaryAccountClosed
                case "UM_BeneficiaryAccountClosed":
                    message = LocalizationHelpers.GetString("UM_BeneficiaryAccountClosed");
                    break;
                // Correct Message - UM_InvalidBeneficiaryName
                case "UM_InvalidBeneficiaryName":
                    message = LocalizationHelpers.GetString("UM_InvalidBeneficiaryName");
                    break;
                // Correct Message - UM_BeneficiaryBankDidNotRespond
                case "UM_BeneficiaryBankDidNotRespond":
                    message = LocalizationHelpers.GetString("UM_BeneficiaryBankDidNotRespond");
                    break;
                // Correct Message - UM_StopPaymentDone
                case "UM_StopPaymentDone":
                    message = LocalizationHelpers.GetString("UM_StopPaymentDone");
                    break;

                //Correct Message - UM_TransferReversed
                case "UM_TransferReversed_R":
                // Most "_R" keys get a specific "_Reversed" resource below, but these three share
                // the generic reversed text.
                case "UM_IncorrectPurposeCode_R":
                case "UM_StopPaymentDone_R":
                    message = LocalizationHelpers.GetString("UM_TransferReversed");
                    break;
                // Correct Message - UM_InvalidBeneficiaryAccountNumber
                case "UM_InvalidBeneficiaryAccountNumber_R":
                    message = LocalizationHelpers.GetString("UM_InvalidBeneficiaryAccountNumber_Reversed");
                    break;
                // Correct Message - UM_AccountFrozen
                case "UM_AccountFrozen_R":
                    message = LocalizationHelpers.GetString("UM_AccountFrozen_Reversed");
                    break;
                // Correct Message - UM_BeneficiaryAccountClosed
                case "UM_BeneficiaryAccountClosed_R":
                    message = LocalizationHelpers.GetString("UM_BeneficiaryAccountClosed_Reversed");
                    break;
                // Correct Message - UM_InvalidIfscCode
                case "UM_InvalidIfsCode_R":
                    message = LocalizationHelpers.GetString("UM_InvalidIfscCode_Reversed");
                    break;
                // Correct Message - UM_InvalidBeneficiaryName
                case "UM_InvalidBeneficiaryName_R":
                    message = LocalizationHelpers.GetString("UM_InvalidBeneficiaryName_Reversed");
                    break;
                // Correct Message - UM_BeneficiaryBankDidNotRespond
                case "UM_BeneficiaryBankDidNotRespond_R":
                    message = LocalizationHelpers.GetString("UM_BeneficiaryBankDidNotRespond_Reversed");
                    break;

                default:
                    // If the message doesn't match the Status return a default based on the Status,
                    // but use the message we receive if the Status doesn't match any of those either (not supposed to happen)
                    if (statusStep?.Status == "STARTED")
                    {
                        message = LocalizationHelpers.GetString("UM_TransferStarted");
                    }
                    else if (statusStep?.Status == "PENDING")
                    {
                        message = LocalizationHelpers.GetString("UM_TransferPending");
                    }
                    else if (statusStep?.Status == "FAILED" || statusStep?.Status == "PENDINGREVERSE")
                    {
                        message = LocalizationHelpers.GetString("UM_TransferFailed");
                    }
                    else if (statusStep?.Status == "SUCCESSFUL" || statusStep?.Status == "COMPLETED")
                    {
                        message = LocalizationHelpers.GetString("UM_SuccessfulTransfer");
                    }
                    else if (statusStep?.Status == "REVERSED")
                    {
                        message = LocalizationHelpers.GetString("UM_TransferReversed");
                    }
                    else
                    {
                        message = statusStep?.Message;
                    }
                    break;
            }
            return message;
        }

    }
}
