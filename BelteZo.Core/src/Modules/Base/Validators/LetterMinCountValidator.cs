/*
 * Passes when the string holds at least LetterMinCount letters, counting any char.IsLetter
 * character.
 */
using BelteZo.Models;

namespace BelteZo.Core.Modules.Base.Validators
{
    public class LetterMinCountValidator : IValidator
    {
        public LetterMinCountValidator(uint minCount)
        {
            LetterMinCount = minCount;
        }


        public uint LetterMinCount { get; }


        public bool CheckRule(object parameter)
        {
            bool valid = false;

            // A null parameter counts as empty. A non-string argument makes the cast throw
            // InvalidCastException.
            string stringParameter = (string)parameter ?? string.Empty;

            if (stringParameter == string.Empty && LetterMinCount == 0)
            {
                valid = true;
            }
            else
            {
                // check number of letters in string parameter satisfying minimum required
                var letterCount = 0;
                foreach (var c in stringParameter)
                {
                    if (char.IsLetter(c))
                    {
                        letterCount++;
                    }

                    // The count is checked after each character, so a minimum of 0 passes on the
                    // first character and "a1b" with a minimum of 2 passes on 'b'. Empty input
                    // needs the separate branch above because the loop never runs.
                    if (letterCount >= LetterMinCount)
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
