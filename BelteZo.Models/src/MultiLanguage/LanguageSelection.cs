/*
 * Holds the previous and current index of a language choice.
 */
namespace BelteZo.Models.MultiLanguage
{
    public class LanguageSelection
    {
        public int PreviousIndex { get; set; }
        public int CurrentIndex { get; set; }
    }
}
