/*
 * Only field position 1 is checked, and there only 0, 2, 4, 5, 6 and 8 are allowed. Every other
 * position accepts any character, letters included.
 */
using Java.Lang;

namespace BelteZo.Droid.Controls.InputFilters
{
	public class PhoneNumberInputFilter : InputFilterBase
	{
		protected override bool IsValidCharacterAtIndex(char @char, int i)
		{
			if (i == 1 && !IsValidOperatorDigit(@char))
			{
				return false;
			}

			return true;
		}

		private static bool IsValidOperatorDigit(char @char)
		{
			switch (@char)
			{
				case '0':
				case '2':
				case '4':
				case '5':
				case '6':
				case '8':
					return true;
				default:
					return false;
			}
		}
	}
}
