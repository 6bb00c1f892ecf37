namespace BelteZo.Models
{
    /// <summary>
    /// Which characters an input field accepts: Default takes any text; the others restrict the
    /// field to letters, letters and digits (optionally of one case), digits, or a decimal number.
    /// </summary>
    public enum InputFieldDigitType
    {
        Default,
        Alpha,
        AlphaLatin,
        AlphaNumeric,
        AlphanumericWithUppercase,
        AlphanumericWithLowercase,
        Numeric,
        Decimal
    }
}
