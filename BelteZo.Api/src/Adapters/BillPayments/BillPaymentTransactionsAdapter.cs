/*
 * Maps a bill payment transaction DTO into BillPaymentTransactions. The id, nickname, provider
 * name, payment date and status are copied, and PaymentAmount is converted through
 * TransactionAmountAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillPaymentTransactionsAdapter : AdapterBase<BillPaymentTransactionsDto, BillPaymentTransactions>
    {
        public override BillPaymentTransactions Adapt(BillPaymentTransactionsDto dto)
        {
            if (dto == null)
                return null;

            // The amount adapter is built only after the null check, once per call.
            var transactionAmountAdapter = new TransactionAmountAdapter();

            return new BillPaymentTransactions
            {
                TransactionId = dto.TransactionId,
                NickName = dto.NickName,
                ProviderName = dto.ProviderName,
                PaymentDate = dto.PaymentDate,
                PaymentAmount = transactionAmountAdapter.Adapt(dto.PaymentAmount),
                Status = dto.Status,
            };
        }
    }
}
