/*
 * Maps a bill payment provider DTO into BillPaymentProvider, copying its id, name, logo URL,
 * inquiry flag and provider code. Sub-providers are passed to a new instance of this same adapter,
 * so every nested provider level gets the same mapping.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillPaymentProviderAdapter : AdapterBase<BillPaymentProviderDto, BillPaymentProvider>
    {
        public override BillPaymentProvider Adapt(BillPaymentProviderDto dto)
        {
            if (dto == null)
                return null;

            var billPaymentAdapter = new BillPaymentProviderAdapter();

            return new BillPaymentProvider{
                Id = dto.Id,
                Name = dto.Name,
                ProviderLogoUrl = dto.ProviderLogoUrl,
                IsInquiryAvailable = dto.IsInquiryAvailable,
                ProviderCode = dto.ProviderCode,
                SubProviders = billPaymentAdapter.Adapt(dto.SubProviders)
            };
        }

    }
}
