/*
 * Assembles SecuritySmsAwarenessDetails from its DTO by handing each part to its own adapter: the
 * subscription content, the ILOE videos and the transaction amount.
 */
using BelteZo.Api.Adapters.MultiLanguage;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Subscriptions;
using BelteZo.Models.Api.Subscriptions;

namespace BelteZo.Api.Adapters
{
    public class SecuritySMSAwarenessDetailsAdapter : AdapterBase<SecuritySmsAwarenessDetailsDto, SecuritySmsAwarenessDetails>
    {
        public override SecuritySmsAwarenessDetails Adapt(SecuritySmsAwarenessDetailsDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // A new nested adapter is created for each part on every call. The null check above
            // rules out a null dto here, but any of its parts may still be null.
            return new SecuritySmsAwarenessDetails
            {
                Content = new SecuritySmsSubscriptionDetailsAdapter().Adapt(dto.Content),
                Videos = new ILOE.ILOEVideoAdapter().Adapt(dto.Videos),
                Amount = new TransactionAmountAdapter().Adapt(dto.Amount)
            };
        }
    }
}
