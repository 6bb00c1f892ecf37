/*
 * Maps one NolProviderFieldDto, the item type returned by
 * IBillPaymentsApi.GetNolProviderFieldsAsync, into a NolProviderField model by copying all eleven
 * properties unchanged.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class NolCardTransactionsAdapter : AdapterBase<NolProviderFieldDto, NolProviderField>
    {
        public override NolProviderField Adapt(NolProviderFieldDto dto)
        {
            // A null DTO maps to null instead of throwing.
            if (dto == null)
            {
                return null;
            }

            // Length limits and the phone-number flag pass through as received, so any input
            // checks built from this model use the server's values directly.
            return new NolProviderField
            {
                FieldId = dto.FieldId,
                Name = dto.Name,
                Description = dto.Description,
                DataType = dto.DataType,
                MinLength = dto.MinLength,
                MaxLength = dto.MaxLength,
                IsPhoneNumber = dto.IsPhoneNumber,
                CategoryId = dto.CategoryId,
                ProviderId = dto.ProviderId,
                ProviderLogoUrl = dto.ProviderLogoUrl,
                ProviderName = dto.ProviderName
            };
        }
    }
}
