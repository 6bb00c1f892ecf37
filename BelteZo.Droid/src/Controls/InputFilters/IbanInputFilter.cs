/*
 * Checks each character by position. Whitespace is refused everywhere; positions 0 and 1 must be
 * capital P and K, 2 and 3 must be digits, 4 to 7 must be letters, and from 8 on anything else
 * passes.
 */
using System;

namespace BelteZo.Droid.Controls.InputFilters
{
	public class IbanInputFilter : InputFilterBase
	{
		protected override bool IsValidCharacterAtIndex(char @char, int i)
		{
            if (Char.IsWhiteSpace(@char))
            {
                return false;
            }

            if (i == 0 && @char != 'P')
            {
                return false;
            }

            if (i == 1 && @char != 'K')
            {
                return false;
            }

            if ((i == 2 || i == 3) && !Char.IsDigit(@char))
            {
                return false;
            }

            if (i > 3 && i <= 7 && !Char.IsLetter(@char))
            {
                return false;
            }

            return true;
        }
	}
}
