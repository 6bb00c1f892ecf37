/*
 * Builds a Subscription model from its DTO. Scalar fields such as Id, fees, descriptions, Title
 * and Code are copied directly, while the features and the video go through
 * SubscriptionFeatureAdapter and the ILOE video adapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Subscriptions;
using BelteZo.Models.Api.Subscriptions;

namespace BelteZo.Api.Adapters
{
    public class SubscriptionAdapter : AdapterBase<SubscriptionDto, Subscription>
    {
        public override Subscription Adapt(SubscriptionDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // FeeIteration is copied beside Fee unchanged, and no fee is computed here.
            return new Subscription
            {
                Id = dto.Id,
                IsActive = dto.IsActive,
                Fee = dto.Fee,
                FeeIteration = dto.FeeIteration,
                FullDescription = dto.FullDescription,
                ShortDescription = dto.ShortDescription,
                Title = dto.Title,
                Code = dto.Code,
                Features = new SubscriptionFeatureAdapter().Adapt(dto?.Features),
                Video = new ILOE.ILOEVideoAdapter().Adapt(dto.Video),
            };
        }
    }
}
