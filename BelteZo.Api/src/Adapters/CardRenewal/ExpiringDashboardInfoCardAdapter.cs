/*
 * Maps the expiring-card dashboard info card DTO to the dashboard card model. It copies the icon,
 * title, description, the showCTA flag, CTAText and Priority field by field.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.CardRenewal;
using BelteZoModel = BelteZo.Models.CardRenewal.DashboardInfoCard;

namespace BelteZo.Api.Adapters.CardRenewal;

public class ExpiringDashboardInfoCardAdapter: AdapterBase<ExpiringCardDashboardInfoCardDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(ExpiringCardDashboardInfoCardDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        // Each value is copied as is, and CTAText is carried over whatever showCTA holds.
        return new BelteZoModel
               {
                   IconUrl = dto.IconUrl,
                   Title = dto.Title,
                   Description = dto.Description,
                   showCTA = dto.showCTA,
                   CTAText = dto.CTAText,
                   Priority = dto.Priority,
               };
    }
}
