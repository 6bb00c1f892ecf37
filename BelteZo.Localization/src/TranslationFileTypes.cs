/*
 * Names two kinds of translation file, Strings and Errors.
 */
namespace BelteZo.Localization
{
    public enum TranslationFileTypes
    {
        /// <summary>
        /// Value 0, so an unset TranslationFileTypes defaults to Strings.
        /// </summary>
        Strings,
        Errors
    }
}
