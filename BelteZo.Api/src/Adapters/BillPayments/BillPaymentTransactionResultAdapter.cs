/*
 * Copies the title, description and status of a bill payment transaction result DTO into
 * BillPaymentTransactionResult. BillProcessPaymentResponseAdapter uses it for its
 * TransactionResult.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillPaymentTransactionResultAdapter : AdapterBase<BillPaymentTransactionResultDto, BillPaymentTransactionResult>
    {
        public override BillPaymentTransactionResult Adapt(BillPaymentTransactionResultDto dto)
        {
            if (dto == null)
                return null;

            return new BillPaymentTransactionResult
            {
                Description = dto.Description,
                Status = dto.Status,
                Title = dto.Title,
            };
        }
    }
}
