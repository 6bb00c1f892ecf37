/*
 * Builds SecuritySmsMigrationVideoDetails with the same three-part mapping as the awareness
 * details. Content, videos and amount each go through their own adapter.
 */
using BelteZo.Api.Adapters.MultiLanguage;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Subscriptions;
using BelteZo.Models.Api.Subscriptions;

namespace BelteZo.Api.Adapters
{
    public class SecuritySMSMigrationVideoDetailsAdapter : AdapterBase<SecuritySmsMigrationVideoDetailsDto, SecuritySmsMigrationVideoDetails>
    {
        public override SecuritySmsMigrationVideoDetails Adapt(SecuritySmsMigrationVideoDetailsDto dto)
        {
            // Null input returns null before any nested adapter runs.
            if (dto == null)
            {
                return null;
            }

            // A null dto.Amount gives a null Amount, because TransactionAmountAdapter returns null
            // for null input.
            return new SecuritySmsMigrationVideoDetails
            {
                Content = new SecuritySmsSubscriptionDetailsAdapter().Adapt(dto.Content),
                Videos = new ILOE.ILOEVideoAdapter().Adapt(dto.Videos),
                Amount = new TransactionAmountAdapter().Adapt(dto.Amount)
            };
        }
    }
}
