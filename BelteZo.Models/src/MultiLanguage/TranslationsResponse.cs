/*
 * An API response built on ApiResponseBase that carries a read-only list of languages.
 */
namespace BelteZo.Models.MultiLanguage
{
    using System.Collections.Generic;

    public class TranslationsResponse : ApiResponseBase
    {
        public IReadOnlyList<Language> Languages { get; set; }
    }
}
