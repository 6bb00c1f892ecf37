/*
 * Passes when the string holds at least NumericCharMinCount characters for which char.IsDigit is
 * true.
 */
using BelteZo.Models;

namespace BelteZo.Core.Modules.Base.Validators
{
    public class NumericCharMinCountValidator : IValidator
    {
        public NumericCharMinCountValidator(uint minCount)
        {
            NumericCharMinCount = minCount;
        }


        public uint NumericCharMinCount { get; }


        public bool CheckRule(object parameter)
        {
            bool valid = false;

            // A null parameter counts as empty. A non-string argument makes the cast throw
            // InvalidCastException.
            string stringParameter = (string)parameter ?? string.Empty;

            if (stringParameter == string.Empty && NumericCharMinCount == 0)
            {
                valid = true;
            }
            else
            {
                // check number of numbers in string parameter satisfying minimum required
                var numberCount = 0;
                foreach (var c in stringParameter)
                {
                    if (char.IsDigit(c))
                    {
                        numberCount++;
                    }

                    // The count is checked after each character, so "a12" with a minimum of 2
                    // passes on '2'. An empty string passes only when the minimum is 0, through
                    // the branch above.
                    if (numberCount >= NumericCharMinCount)
                    {
                        valid = true;
                        break;
                    }
                }
            }

            return valid;
        }
    }
}
