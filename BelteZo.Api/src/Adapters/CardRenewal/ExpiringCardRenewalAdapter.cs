/*
 * Assembles the card renewal info model by passing each nested section of the DTO to its own
 * adapter. DashboardInfoCard goes through ExpiringDashboardInfoCardAdapter, and DetailsScreen goes
 * through ExpiringCardDetailsAdapter into CardDeliveryAndFAQs.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.CardRenewal;
using BelteZoModel = BelteZo.Models.CardRenewal.CardRenewalInfo;

namespace BelteZo.Api.Adapters.CardRenewal;

public class ExpiringCardRenewalAdapter: AdapterBase<ExpiringCardRenewalInfoDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(ExpiringCardRenewalInfoDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        // A missing DashboardInfoCard becomes null, because ExpiringDashboardInfoCardAdapter
        // returns null for null input.
        return new BelteZoModel
               {
                   DashboardInfoCard = new Adapters.CardRenewal.ExpiringDashboardInfoCardAdapter().Adapt(dto.DashboardInfoCard),
                   CardDeliveryAndFAQs = new Adapters.CardRenewal.ExpiringCardDetailsAdapter().Adapt(dto.DetailsScreen),
               };
    }
}
