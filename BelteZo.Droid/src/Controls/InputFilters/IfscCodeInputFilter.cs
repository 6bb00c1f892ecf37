/*
 * Checks characters by position. Whitespace is refused anywhere, positions 1 to 3 must be letters
 * and position 4 must be the digit 0; position 0 and those after 4 take any other character.
 */
using System;

namespace BelteZo.Droid.Controls.InputFilters
{
	public class IfscCodeInputFilter : InputFilterBase
    {
        protected override bool IsValidCharacterAtIndex(char @char, int i)
        {
            if (i > 0 && i < 4 && !Char.IsLetter(@char))
            {
                return false;
            }

            if (i == 4 && @char != '0')
            {
                return false;
            }

            if (Char.IsWhiteSpace(@char))
            {
                return false;
            }

            return true;
        }
    }
}
