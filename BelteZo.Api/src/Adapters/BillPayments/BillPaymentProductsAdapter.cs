/*
 * Maps a bill payment product DTO into BillPaymentProduct, copying the id, name and enabled flag
 * and converting the product amount through TransactionAmountAdapter. The class has no access
 * modifier, so it is internal; BillerAdapter uses it for a biller's Products.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    class BillPaymentProductsAdapter : AdapterBase<BillPaymentProductDto, BillPaymentProduct>
    {
        public override BillPaymentProduct Adapt(BillPaymentProductDto dto)
        {
            if (dto == null)
                return null;

            var transactionAmountAdapter = new TransactionAmountAdapter();

            return new BillPaymentProduct
            {
                ProductAmount = transactionAmountAdapter.Adapt(dto.ProductAmount),
                ProductId = dto.ProductId,
                ProductName = dto.ProductName,
                ProductEnabled=dto.ProductEnabled
            };
        }
    }
}
