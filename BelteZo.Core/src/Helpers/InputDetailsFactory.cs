using System;
using System.Collections.Generic;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models;

namespace BelteZo.Core.Helpers
{
    /// <summary>
    /// Builds the fixed input fields of the add-beneficiary screens, keyed by the screen's
    /// navigation key and the beneficiary's country: the recipient's names, then the bank fields
    /// (IFSC code and account number for India, IBAN or account number for Pakistan, an account
    /// number elsewhere). Each field's Type is the navigation parameter its value is stored under.
    /// </summary>
    public static class InputDetailsFactory
    {
        private const int PK_IBAN_LENGTH = 24;
        private const int IFSC_CODE_LENGTH = 11;

        /// <summary>
        /// accountNumberLimits are the selected bank's allowed account number lengths (one exact
        /// length, several lengths, or a min and max); they bound the account number field.
        /// </summary>
        public static List<InputDetail> Get(IInputDetailValueChangedListener listener, string navigationKey, string countryCode2,
                                            IReadOnlyList<string> accountNumberLimits = null)
        {
            var details = new List<InputDetail>();

            switch (navigationKey)
            {
                case "MoneyTransferBeneficiaryPersonalDetails":
                    details.Add(new InputDetail(listener) { Type = "FirstName", IsMandatory = true, MinLength = 1, CountryCode2 = countryCode2, RequestFocus = true });
                    details.Add(new InputDetail(listener) { Type = "MiddleName", IsOptional = true, CountryCode2 = countryCode2 });
                    details.Add(new InputDetail(listener) { Type = "LastName", IsMandatory = true, MinLength = 1, CountryCode2 = countryCode2 });
                    break;

                case "MoneyTransferBeneficiaryBankDetails":
                    if (countryCode2.EqualsCI("IN"))
                    {
                        details.Add(new InputDetail(listener) { Type = "IFSCCode", IsMandatory = true, ExactLength = IFSC_CODE_LENGTH, MaxLength = IFSC_CODE_LENGTH, DigitType = InputFieldDigitType.AlphaNumeric, ForceUppercase = true, CountryCode2 = countryCode2, RequestFocus = true });
                        details.Add(GetAccountNumber(listener, countryCode2, accountNumberLimits));
                    }
                    else if (countryCode2.EqualsCI("PK"))
                    {
                        details.Add(new InputDetail(listener) { Type = "IBAN", IsMandatory = true, MinLength = PK_IBAN_LENGTH, MaxLength = PK_IBAN_LENGTH, DigitType = InputFieldDigitType.AlphaNumeric, ForceUppercase = true, CountryCode2 = countryCode2, RequestFocus = true });
                    }
                    else
                    {
                        details.Add(GetAccountNumber(listener, countryCode2, accountNumberLimits));
                    }
                    break;

                case "MoneyTransferBeneficiaryBankAccount":
                    if (countryCode2.EqualsCI("PK"))
                    {
                        var accountNumberOrIban = GetAccountNumber(listener, countryCode2, accountNumberLimits);
                        accountNumberOrIban.Type = "AccountNumberOrIBAN";
                        accountNumberOrIban.MaxLength = PK_IBAN_LENGTH;
                        accountNumberOrIban.DigitType = InputFieldDigitType.AlphaNumeric;
                        accountNumberOrIban.ForceUppercase = true;
                        details.Add(accountNumberOrIban);
                    }
                    else
                    {
                        details.Add(GetAccountNumber(listener, countryCode2, accountNumberLimits));
                    }
                    break;
            }

            return details;
        }

        /// <summary>
        /// Digits only, but Nepali account numbers also take letters. With limits, the shortest
        /// and longest allowed lengths bound the field, e.g. {"9", "18"} gives 9 to 18.
        /// </summary>
        private static InputDetail GetAccountNumber(IInputDetailValueChangedListener listener, string countryCode2, IReadOnlyList<string> accountNumberLimits)
        {
            var detail = new InputDetail(listener)
            {
                Type = "AccountNumber",
                IsMandatory = true,
                MinLength = 1,
                DigitType = countryCode2.EqualsCI("NP") ? InputFieldDigitType.AlphaNumeric : InputFieldDigitType.Numeric,
                CountryCode2 = countryCode2,
                RequestFocus = true
            };

            if (accountNumberLimits != null)
            {
                var lengths = new List<int>();
                foreach (var limit in accountNumberLimits)
                {
                    if (int.TryParse(limit, out var length))
                        lengths.Add(length);
                }

                if (lengths.Count > 0)
                {
                    lengths.Sort();
                    detail.MinLength = lengths[0];
                    detail.MaxLength = lengths[lengths.Count - 1];
                }
            }

            return detail;
        }
    }
}
