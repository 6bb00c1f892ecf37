/*
 * Passes only for a non-blank string made entirely of digit characters.
 */
using BelteZo.Models;

namespace BelteZo.Core.Modules.Base.Validators
{
    public class NumericValidator : IValidator
    {
        public bool CheckRule(object parameter)
        {
            bool isValid = true;
            if (!(parameter is string sParam))
            {
                isValid = false;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(sParam))
                {
                    isValid = false;
                }
                else
                {
                    foreach (char c in sParam)
                    {
                        // char.IsDigit accepts any Unicode decimal digit, not only '0' to '9'.
                        if (!char.IsDigit(c))
                        {
                            isValid = false;
                            break;
                        }
                    }
                }
            }

            return isValid;
        }
    }
}
