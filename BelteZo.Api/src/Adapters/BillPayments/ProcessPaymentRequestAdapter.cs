/*
 * Builds a ProcessPaymentRequestDto, the request type taken by
 * IBillPaymentsApi.PostProcessPaymentAsync and PostNolRechargePaymentAsync, from a
 * ProcessPaymentRequest model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class ProcessPaymentRequestAdapter : AdapterBase<ProcessPaymentRequestDto, ProcessPaymentRequest>
    {
        public override ProcessPaymentRequestDto Adapt(ProcessPaymentRequest model)
        {
            // The model's Amount goes through a new TransactionAmountAdapter and becomes
            // ToBePaidAmount in the DTO.
            return new ProcessPaymentRequestDto
            {
                BillerId = model.BillerId,
                ProductId = model.ProductId,
                ToBePaidAmount = new TransactionAmountAdapter().Adapt(model.Amount)
            };
        }
    }
}
