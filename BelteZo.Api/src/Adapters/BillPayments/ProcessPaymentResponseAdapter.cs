/*
 * Copies a bill-payment result DTO's status text and days-to-process count into a new
 * ProcessPaymentResponse model, through the shared AdapterBase contract.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class ProcessPaymentResponseAdapter : AdapterBase<ProcessPaymentResponseDto, ProcessPaymentResponse>
    {
        public override ProcessPaymentResponse Adapt(ProcessPaymentResponseDto dto)
        {
            // There is no null check here, so callers must pass a non-null dto because its
            // properties are read directly.
            return new ProcessPaymentResponse()
            {
                Status = dto.Status,
                DaysToProcessBill = dto.DaysToProcessBill
            };
        }
    }
}
