/*
 * Maps provider details in both directions between ProviderDetailsDto and ProviderDetails, with
 * one Adapt override for each direction. Scalar values are copied, and the Fields collection is
 * handed to a BillPaymentFieldsAdapter, so the field-level mapping rules live in that adapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class ProviderDetailAdapter : AdapterBase<ProviderDetailsDto, ProviderDetails>
    {
        public override ProviderDetails Adapt(ProviderDetailsDto dto)
        {
            // Returns null before a field adapter is created.
            if (dto == null)
            {
                return null;
            }
            // A new field adapter is built on each call.
            var adapter = new BillPaymentFieldsAdapter();
            return new ProviderDetails
            {
                Category = dto.Category,
                Fields = adapter.Adapt(dto.Fields),
                NickName = dto.NickName,
                ProviderName = dto.ProviderName
            };
        }

        /// <summary>
        /// Mirrors the method above for the opposite direction: null stays null and Fields goes
        /// through the same field adapter.
        /// </summary>
        public override ProviderDetailsDto Adapt(ProviderDetails model)
        {
            if (model == null)
            {
                return null;
            }
            var adapter = new BillPaymentFieldsAdapter();
            return new ProviderDetailsDto
            {
                Category = model.Category,
                Fields = adapter.Adapt(model.Fields),
                NickName = model.NickName,
                ProviderName = model.ProviderName
            };
        }
    }
}
