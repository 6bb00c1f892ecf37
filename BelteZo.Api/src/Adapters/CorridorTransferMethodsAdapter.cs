/*
 * Turns one transfer method DTO into the corridor method model. Scalar fields are copied directly,
 * the provider block goes to ProviderDetailsAdapter and the tag goes to TagAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters
{
    public class CorridorTransferMethodsAdapter : AdapterBase<MoneyTransferMethodDto, MoneyTransferCorridorMethod>
    {
        public override MoneyTransferCorridorMethod Adapt(MoneyTransferMethodDto dto)
        {
            if (dto == null)
                return null;

            // The DTO's MoneyTransferProvider becomes ProviderDetails on the model, and
            // ProviderDetailsAdapter returns null when the DTO has no provider, so ProviderDetails
            // can be null here.
            return new MoneyTransferCorridorMethod
            {
                Id = dto.Id,
                Title = dto.Title,
                Description = dto.Description,
                ProviderDetails = new ProviderDetailsAdapter().Adapt(dto.MoneyTransferProvider),
                Rate = dto.Rate,
                Code2 = dto.Code2,
                DisplayOrder = dto.DisplayOrder,
                Tag = new TagAdapter().Adapt(dto.Tag),
                MoneyTransferMethodType = dto.MoneyTransferMethodType,
                RateExpiryDate = dto.RateExpiryDate,
                IsWesternUnion = dto.IsWesternUnion
            };
        }
    }
}
