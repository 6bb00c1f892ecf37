/*
 * Accepts letters and digits from any script, plus whitespace, at any position.
 */
using Java.Lang;

namespace BelteZo.Droid.Controls.InputFilters
{
    public class AlphaNumericInputFilter : InputFilterBase
    {
        protected override bool IsValidCharacterAtIndex(char @char, int i)
        {
            return Character.IsWhitespace(@char) || Character.IsLetterOrDigit(@char);
        }
    }
}
