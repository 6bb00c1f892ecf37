/*
 * Converts a transfer provider DTO into ProviderDetails. LogoUrl becomes ProviderLogoUrl and Name
 * becomes ProviderName, while DetailsUrl keeps its name. CorridorTransferMethodsAdapter depends on
 * this mapping and on its null-for-null rule.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters
{
    public class ProviderDetailsAdapter : AdapterBase<MoneyTransferProviderDto, ProviderDetails>
    {
        public override ProviderDetails Adapt(MoneyTransferProviderDto dto)
        {
            if (dto == null)
                return null;
            return new ProviderDetails
            {
                DetailsUrl = dto.DetailsUrl,
                ProviderLogoUrl = dto.LogoUrl,
                ProviderName = dto.Name
            };
        }
    }
}
