/*
 * Accepts digits and whitespace at any position, so spaced groups of digits pass.
 */
using Java.Lang;

namespace BelteZo.Droid.Controls.InputFilters
{
	public class NumericMaskedInputFilter : InputFilterBase
	{
		protected override bool IsValidCharacterAtIndex(char @char, int i)
		{
			return Character.IsDigit(@char) || Character.IsWhitespace(@char);
		}
	}
}
