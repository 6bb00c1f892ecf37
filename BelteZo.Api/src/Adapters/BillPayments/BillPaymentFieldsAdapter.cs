/*
 * Copies a bill payment field's Name and Value from its DTO into BillPaymentField. BillerAdapter
 * and BillPaymentSummaryResponseAdapter use it for their Field and Fields members.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillPaymentFieldsAdapter : AdapterBase<BillPaymentFieldDto, BillPaymentField>
    {
        public override BillPaymentField Adapt(BillPaymentFieldDto dto)
        {
            if (dto == null)
                return null;

            return new BillPaymentField
            {
                Name = dto.Name,
                Value = dto.Value
            };
        }
    }
}
