/*
 * Accepts only letters and digits, so spaces and symbols are refused.
 */
using Java.Lang;

namespace BelteZo.Droid.Controls.InputFilters
{
	public class PasswordInputFilter : InputFilterBase
	{
		protected override bool IsValidCharacterAtIndex(char @char, int i)
		{
			return Character.IsLetterOrDigit(@char);
		}
	}
}
