/*
 * Converts a top-up product received from the service into the app's MobileRechargeProduct,
 * copying the descriptive, provider and bundle fields as they are and converting the send and
 * receive amounts through TransactionAmountAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge.Products;
using BelteZo.Models.Api.Products;
using BelteZo.Models.Consts;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    /// <summary>
    /// Maps a top-up product offered by the service into the app model.
    /// </summary>
    public class MobileRechargeProductAdapter : AdapterBase<MobileRechargeProductDto, MobileRechargeProduct>
    {
        /// <summary>
        /// The result is built in one object initializer from the DTO, with nothing read from other
        /// state.
        /// </summary>
        public override MobileRechargeProduct Adapt(MobileRechargeProductDto dto)
        {
            // MobileRechargeProduct is a class, so default here is null and callers must handle a
            // null product.
            if (dto == null) return default;
            // One amount adapter is shared by both the send and receive amount conversions.
            var transactionAmountAdapter = new TransactionAmountAdapter();

            // State is never read from the DTO, so every adapted product starts as Available.
            return new MobileRechargeProduct
            {
                ProductCode = dto.ProductCode,
                DisplayName = dto.DisplayName,
                DescriptiveDisplayName = dto.DescriptiveDisplayName,
                Description = dto.Description,
                ProviderCode = dto.ProviderCode,
                OperatorName = dto.OperatorName,
                ProviderName = dto.ProviderName,
                ProviderLogoURL = dto.ProviderLogoURL,
                CustomerCareNumber = dto.CustomerCareNumber,
                CountryCode = dto.CountryCode,
                ProductType = dto.ProductType,
                IsPopular = dto.IsPopular,
                SendAmount = transactionAmountAdapter.Adapt(dto.SendAmount),
                ReceiveAmount = transactionAmountAdapter.Adapt(dto.ReceiveAmount),
                ValidityPeriodIso = dto.ValidityPeriodIso,
                Region = dto.Region,
                State = MobileRechargeCreditState.Available,
                Data = dto.Data,
                Talktime = dto.Talktime,
                Validity = dto.Validity,
                IsAutoRenewalActivated = dto.IsAutoRenewalActivated,
            };
        }
    }
}
