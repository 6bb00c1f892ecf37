/*
 * Builds the Biller model from its DTO. Provider data, nickname, display type, currency, amount
 * limits and timestamps are copied, while fields, products and money values go through dedicated
 * adapters.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillerAdapter : AdapterBase<BillerDto, Biller>
    {
        public override Biller Adapt(BillerDto dto)
        {
            if (dto == null)
                return null;

            // The three helper adapters are built on each call, after the null check, and used
            // only within it.
            var billPaymentProductsAdapter = new BillPaymentProductsAdapter();
            var transactionAmountAdapter = new TransactionAmountAdapter();
            var billPaymentFieldsAdapter = new BillPaymentFieldsAdapter();

            // ProviderMinAmount and ProviderMaxAmount are copied as they are, whereas
            // ProviderBalanceAmount and AmountDue pass through TransactionAmountAdapter. The DTO's
            // Field becomes BillerField via BillPaymentFieldsAdapter, and Products go through
            // BillPaymentProductsAdapter.
            return new Biller
            {
                BillerId = dto.BillerId,
                ProviderName = dto.ProviderName,
                BillerType = dto.BillerType,
                ProviderLogoUrl = dto.ProviderLogoUrl,
                NickName = dto.NickName,
                BillerField = billPaymentFieldsAdapter.Adapt(dto.Field),
                IsInquiryAvailable = dto.IsInquiryAvailable,
                ProductDisplayType = dto.ProductDisplayType,
                Products = billPaymentProductsAdapter.Adapt(dto.Products),
                ProviderBalanceAmount = transactionAmountAdapter.Adapt(dto.ProviderBalanceAmount),
                ProviderCode = dto.ProviderCode,
                ProviderCurrency = dto.ProviderCurrency,
                ProviderMinAmount = dto.ProviderMinAmount,
                ProviderMaxAmount = dto.ProviderMaxAmount,
                AmountDue = transactionAmountAdapter.Adapt(dto.AmountDue),
                AmountDueStatus = dto.AmountDueStatus,
                LastTransactionTime = dto.LastTransactionTime
            };
        }
    }
}
