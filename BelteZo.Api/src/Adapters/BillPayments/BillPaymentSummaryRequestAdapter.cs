/*
 * Turns the bill payment summary request model into its DTO. It copies the biller and product ids
 * and converts the amount to be paid with TransactionAmountAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillPaymentSummaryRequestAdapter : AdapterBase<BillPaymentSummaryRequest, BillPaymentSummaryRequestDto>
    {
        public override BillPaymentSummaryRequestDto Adapt(BillPaymentSummaryRequest model)
        {
            if (model == null)
            {
                 return null;
            }

                   // A null model has already returned null above, so this adapter is only created
                   // for a real request.
                   var transactionAmountAdapter = new TransactionAmountAdapter();

            return new BillPaymentSummaryRequestDto {
                BillerId = model.BillerId,
                ProductId = model.ProductId,
                ToBePaidAmount = transactionAmountAdapter.Adapt(model.ToBePaidAmount)
            };
        }
    }
}
