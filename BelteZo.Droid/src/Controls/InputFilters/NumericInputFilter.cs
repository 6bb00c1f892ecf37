/*
 * Accepts only digits; Java's IsDigit also passes decimal digits from non-Latin scripts.
 */
using Java.Lang;

namespace BelteZo.Droid.Controls.InputFilters
{
	public class NumericInputFilter : InputFilterBase
	{
		protected override bool IsValidCharacterAtIndex(char @char, int i)
		{
			return Character.IsDigit(@char);
		}
	}
}
