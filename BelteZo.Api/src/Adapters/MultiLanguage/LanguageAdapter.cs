/*
 * Maps a LanguageDto onto the Language model one property at a time, covering the names, country
 * code, culture and display texts.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MultiLanguage;
using BelteZo.Models.MultiLanguage;

namespace BelteZo.Api.Adapters.MultiLanguage
{
    public class LanguageAdapter : AdapterBase<LanguageDto, Language>
    {
        public override Language Adapt(LanguageDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // IsVideoLanguage is read from the DTO's lower-case isVideoLanguage member; all the
            // other names match on both sides.
            return new Language()
            {
                Name = dto.Name,
                CountryCode = dto.CountryCode,
                NativeName = dto.NativeName,
                Culture = dto.Culture,
                Description = dto.Description,
                TitleText = dto.TitleText,
                ContinueText = dto.ContinueText,
                IsVideoLanguage = dto.isVideoLanguage
            };
        }
    }
}
