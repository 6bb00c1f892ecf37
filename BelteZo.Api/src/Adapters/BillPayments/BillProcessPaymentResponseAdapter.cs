/*
 * Maps the response to a processed bill payment. It copies the status and the days to process the
 * bill, and hands the transaction result and the success response to
 * BillPaymentTransactionResultAdapter and BillPaymentSuccessResponseAdapter, each created inline
 * for this call.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillProcessPaymentResponseAdapter : AdapterBase<BillProcessPaymentResponseDto, BillProcessPaymentResponse>
    {
        public override BillProcessPaymentResponse Adapt(BillProcessPaymentResponseDto dto)
        {
            if (dto == null)
                return null;

            return new BillProcessPaymentResponse
            {
                Status = dto.Status,
                DaysToProcessBill = dto.DaysToProcessBill,
                TransactionResult = new BillPaymentTransactionResultAdapter().Adapt(dto.TransactionResult),
                SuccessResponse = new BillPaymentSuccessResponseAdapter().Adapt(dto.SuccessResponse)
            };
        }
    }
}
