/*
 * Copies a subscription feature's Description, IsAvailable flag and IconUrl from DTO to model. The
 * subscription and SMS subscription adapters use it for their Features.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Subscriptions;
using BelteZo.Models.Api.Subscriptions;

namespace BelteZo.Api.Adapters
{
    public class SubscriptionFeatureAdapter : AdapterBase<SubscriptionFeatureDto, SubscriptionFeature>
    {
        public override SubscriptionFeature Adapt(SubscriptionFeatureDto dto)
        {
            // A null feature DTO maps to null, not to a feature marked unavailable.
            if (dto == null)
            {
                return null;
            }

            return new SubscriptionFeature
            {
                Description = dto.Description,
                IsAvailable = dto.IsAvailable,
                IconUrl = dto.IconUrl
            };
        }
    }
}
