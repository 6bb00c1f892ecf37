/*
 * Maps the delivery details DTO for an expiring card onto the card delivery details model. Icon,
 * title and description are copied by name, and a null DTO gives null.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.CardRenewal;
using BelteZoModel = BelteZo.Models.CardRenewal.CardDeliveryDetails;

namespace BelteZo.Api.Adapters.CardRenewal;

public class ExpiringCardRenewalDeliveryDetailsAdapter: AdapterBase<ExpiringCardDeliveryDetailsDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(ExpiringCardDeliveryDetailsDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        // The DTO's bottom strip title and description become the model's DeliveryInfoTitle and
        // DeliveryInfoDescription, so these names differ between the two sides.
        return new BelteZoModel
               {
                   IconUrl = dto.IconUrl,
                   Title = dto.Title,
                   Description = dto.Description,
                   DeliveryInfoTitle = dto.BottomStripTitle,
                   DeliveryInfoDescription = dto.BottomStripDescription,

               };
    }
}
