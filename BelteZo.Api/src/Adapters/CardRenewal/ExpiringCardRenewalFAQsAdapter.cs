/*
 * Converts one FAQ DTO for expiring-card renewal into the FAQs model by copying IconUrl, Title and
 * Description unchanged. Null input returns null without creating a model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.CardRenewal;
using BelteZoModel = BelteZo.Models.CardRenewal.FAQs;

namespace BelteZo.Api.Adapters.CardRenewal;

public class ExpiringCardRenewalFAQsAdapter: AdapterBase<FAQDExpiringCardRenewalFAQDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(FAQDExpiringCardRenewalFAQDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel
               {
                   IconUrl = dto.IconUrl,
                   Title = dto.Title,
                   Description = dto.Description,
               };
    }
}
