/*
 * Maps SMS subscription details from DTO to model, copying Title and Description and converting
 * the features with SubscriptionFeatureAdapter. Both security SMS detail adapters use it for their
 * Content.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Subscriptions;
using BelteZo.Models.Api.Subscriptions;

namespace BelteZo.Api.Adapters
{
    public class SecuritySmsSubscriptionDetailsAdapter : AdapterBase<SecuritySMSSubscriptionDetailsDto, SecuritySmsSubscriptionDetails>
    {
        public override SecuritySmsSubscriptionDetails Adapt(SecuritySMSSubscriptionDetailsDto dto)
        {
            // Null input leaves Content null in those callers.
            if (dto == null)
            {
                return null;
            }

            return new SecuritySmsSubscriptionDetails
            {
                Description = dto.Description,
                Title = dto.Title,
                Features = new SubscriptionFeatureAdapter().Adapt(dto.Features)
            };
        }
    }
}
