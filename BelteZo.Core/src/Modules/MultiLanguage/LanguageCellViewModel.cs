/*
 * Pairs a Language with a settable selection flag, for use as one item in a list.
 */
using BelteZo.Models.MultiLanguage;

namespace BelteZo.Core.Modules.MultiLanguage
{
    public class LanguageCellViewModel
    {
        public Language Language { get; set; }

        public bool IsSelected { get; set; }
    }
}
