/*
 * Converts a bill payment summary DTO into BillPaymentSummaryResponse. Five amounts run through
 * one shared TransactionAmountAdapter, and the field list goes through BillPaymentFieldsAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillPaymentSummaryResponseAdapter : AdapterBase<BillPaymentSummaryResponseDto, BillPaymentSummaryResponse>
    {
        public override BillPaymentSummaryResponse Adapt(BillPaymentSummaryResponseDto dto)
        {
            if (dto == null)
                return null;
            var transactionAmountAdapter = new TransactionAmountAdapter();
            var billPaymentFieldsAdapter = new BillPaymentFieldsAdapter();

            // Names change on the way: BillAmount becomes BillAmountInForeignCurrency, and
            // ToBePaidAmount, FeeAmount and TotalAmount become the matching InAED members.
            // ProviderCharge keeps its name, and NickName is copied.
            return new BillPaymentSummaryResponse
            {
                BillAmountInForeignCurrency = transactionAmountAdapter.Adapt(dto.BillAmount),
                ProviderCharge = transactionAmountAdapter.Adapt(dto.ProviderCharge),
                BillAmountInAED = transactionAmountAdapter.Adapt(dto.ToBePaidAmount),
                FeeAmountInAED = transactionAmountAdapter.Adapt(dto.FeeAmount),
                TotalAmountInAED = transactionAmountAdapter.Adapt(dto.TotalAmount),
                NickName = dto.NickName,
                Fields = billPaymentFieldsAdapter.Adapt(dto.Fields)
            };
        }
    }
}
