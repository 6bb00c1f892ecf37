/*
 * Builds the card delivery details and FAQs model from the expiring-card screen DTO. It passes the
 * top info card with bottom strip to the delivery-details adapter and the FAQs to the FAQs
 * adapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.CardRenewal;
using BelteZoModel = BelteZo.Models.CardRenewal.CardDeliveryDetailsAndFAQs;

namespace BelteZo.Api.Adapters.CardRenewal;

public class ExpiringCardDetailsAdapter: AdapterBase<ExpiringCardDetailsScreenDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(ExpiringCardDetailsScreenDto? dto)
    {
        if (dto is null)
        {
            // A null DTO yields null, not a model whose two parts are empty.
            return default;
        }

        return new BelteZoModel
               {
                   DeliveryDetails = new Adapters.CardRenewal.ExpiringCardRenewalDeliveryDetailsAdapter().Adapt(dto.TopInfoCardWithBottomStrip),
                   FAQs = new Adapters.CardRenewal.ExpiringCardRenewalFAQsAdapter().Adapt(dto.FAQs)
               };
    }
}
