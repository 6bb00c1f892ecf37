/*
 * Accepts letters from any script and whitespace, with no rule tied to position.
 */
using Java.Lang;

namespace BelteZo.Droid.Controls.InputFilters
{
	public class AlphaInputFilter : InputFilterBase
	{
		protected override bool IsValidCharacterAtIndex(char @char, int i)
		{
			return Character.IsWhitespace(@char) || Character.IsLetter(@char);
		}
	}
}
