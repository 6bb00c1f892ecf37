/*
 * Validates an InputDetail form field. Its string value is checked against the field's mandatory
 * flag, exact length, min/max length, special account, IBAN and IFSC rules, and its digit type.
 * The length rules are chosen by FieldCode when Type is "Input" and by Type itself otherwise. Any
 * other parameter type fails.
 */
using BelteZo.Base.Services.Helpers;
using BelteZo.Models;
using System;

namespace BelteZo.Core.Modules.Base.Validators
{
    public class InputFieldValidator : IValidator
    {
        public bool CheckRule(object parameter)
        {
            if (parameter is InputDetail inputDetail)
            {
                var value = inputDetail.ToString();
                var length = value.Length;

                // An empty value that is not mandatory is not accepted here. It continues to the
                // length rules, where a positive MinLength still rejects it.
                if (inputDetail.IsMandatory && length == 0)
                {
                    return false;
                }

                // ExactLength is compared with the raw length, spaces included, before any space
                // stripping below.
                if (inputDetail.ExactLength != null && length != inputDetail.ExactLength)
                {
                    return false;
                }

                var min = inputDetail.MinLength;
                var max = inputDetail.MaxLength;

                if (inputDetail.Type.Equals("Input"))
                {
                    if (inputDetail.FieldCode.Equals("AccountNumber") || inputDetail.FieldCode.Equals("IBAN"))
                    {
                        // Spaces are removed so that grouped entry counts only its characters, for
                        // example "1234 5678" has a length of 8.
                        length = value.Replace(" ", string.Empty).Length;
                    }

                    if (inputDetail.FieldCode.Equals("IBAN"))
                    {
                        // For an IBAN only a lower bound of 24 applies, and MinLength and
                        // MaxLength are not used.
                        if (length < 24)
                        {
                            return false;
                        }
                    }
                    else if (length < min || length > max)
                    {
                        return false;
                    }

                    if (inputDetail.FieldCode.Equals("IFSC") && !IsValidIfscCode(value))
                    {
                        return false;
                    }
                }
                else
                {
                    // AccountNumberOrIBAN is also stripped of spaces but, unlike IBAN, still goes
                    // through the min/max range check.
                    if (inputDetail.Type == "AccountNumber" || inputDetail.Type == "IBAN" || inputDetail.Type == "AccountNumberOrIBAN")
                    {
                        length = value.Replace(" ", string.Empty).Length;
                    }

                    if (inputDetail.Type == "IBAN")
                    {
                        if (length < 24)
                        {
                            return false;
                        }
                    }
                    else if (length < min || length > max)
                    {
                        return false;
                    }

                    if (inputDetail.Type == "IFSCCode" && !IsValidIfscCode(value))
                    {
                        return false;
                    }
                }

                // digit type
                var digitType = inputDetail.DigitType;
                // The digit type is checked against the original value, not the space-stripped
                // one.
                if (digitType == InputFieldDigitType.Alpha && !value.IsAlpha())
                {
                    return false;
                }
                if (digitType == InputFieldDigitType.Numeric && !value.IsNumeric())
                {
                    return false;
                }
                if (digitType == InputFieldDigitType.AlphaNumeric && !value.IsAlphaNumeric())
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires exactly 24 characters: an uppercase 'P' and 'K' (checked in the loop whatever
        /// StartsWithCI accepts), then two digits, then four letters at positions 4 to 7. Positions
        /// 8 to 23 are not checked.
        /// </summary>
        public static bool IsValidPakistanIBAN(string iban)
        {
            if (!iban.StartsWithCI("PK"))
            {
                return false;
            }

            int length = iban?.Length ?? 0;
            // Must be exactly 24 characters: "PK", two digits, four letters, then any characters.
            if (length != 24)
            {
                return false;
            }

            for (int i = 0; i < length; i++)
            {
                char c = iban[i];
                if (i == 0 && c != 'P')
                {
                    return false;
                }

                if (i == 1 && c != 'K')
                {
                    return false;
                }

                if (i == 2 && !char.IsDigit(c))
                {
                    return false;
                }

                if (i == 3 && !char.IsDigit(c))
                {
                    return false;
                }

                if (i > 3 && i <= 7 && !char.IsLetter(c))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Requires 11 characters with no whitespace: four letters, then '0', then any six
        /// non-whitespace characters. For example "ABCD0123456" passes and "ABCD1123456" fails at
        /// position 4.
        /// </summary>
        private bool IsValidIfscCode(string ifsc)
        {
            int length = ifsc?.Length ?? 0;
            if (length != 11)
            {
                return false;
            }

            for (int i = 0; i < length; i++)
            {
                char c = ifsc[i];
                if (Char.IsWhiteSpace(c))
                {
                    return false;
                }

                if (i <= 3 && !char.IsLetter(c))
                {
                    return false;
                }

                if (i == 4 && ifsc[i] != '0')
                {
                    return false;
                }
            }

            return true;
        }
    }
}
