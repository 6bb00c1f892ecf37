/*
 * Builds BillPaymentTransactionsDetail from its DTO. The to-be-paid, fee and total amounts go
 * through one TransactionAmountAdapter and the provider details through ProviderDetailAdapter,
 * while date, status and reason are copied unchanged.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillPaymentTransactionsDetailAdapter : AdapterBase<BillPaymentTransactionsDetailDto, BillPaymentTransactionsDetail>
    {
        public override BillPaymentTransactionsDetail Adapt(BillPaymentTransactionsDetailDto dto)
        {
            if (dto == null)
                return null;

            var transactionAmountAdapter = new TransactionAmountAdapter();
            var providerDetailAdapter = new ProviderDetailAdapter();

            // No step here sums or compares the three amounts. TotalAmount is taken from the DTO
            // as given rather than computed from ToBePaidAmount and FeeAmount.
            return new BillPaymentTransactionsDetail
            {
                ToBePaidAmount = transactionAmountAdapter.Adapt(dto.ToBePaidAmount),
                FeeAmount = transactionAmountAdapter.Adapt(dto.FeeAmount),
                PaymentDate = dto.PaymentDate,
                TotalAmount = transactionAmountAdapter.Adapt(dto. TotalAmount),
                Status = dto.Status,
                ProviderDetail = providerDetailAdapter.Adapt(dto.ProviderDetail),
                Reason = dto.Reason
            };
        }
    }
}
