/*
 * Assembles a BNPLProduct from its DTO. The product id and delivery date are copied, while
 * installments and phone details go through the installment and product-detail adapters held in
 * fields.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Models.BNPL;

namespace BelteZo.Api.Adapters.BNPL
{
    public class BNPLProductAdapter : AdapterBase<BNPLProductDto, BNPLProduct>
    {
        /// <summary>
        /// Both nested adapters are created once per BNPLProductAdapter and reused on every call.
        /// Adapters such as BNPLOrderAdapter instead build theirs inside Adapt.
        /// </summary>
        private readonly BNPLInstallmentAdapter _installmentAdapter = new BNPLInstallmentAdapter();
        private readonly BNPLProductDetailAdapter _detailAdapter = new BNPLProductDetailAdapter();

        public override BNPLProduct Adapt(BNPLProductDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new BNPLProduct
            {
                ProductId = dto.ProductId,
                DeliveryDate = dto.DeliveryDate,
                Installments = _installmentAdapter.Adapt(dto.Installments),
                PhoneDetails = _detailAdapter.Adapt(dto.PhoneDetails)
            };
        }
    }
}
