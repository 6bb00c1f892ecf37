/*
 * Declares the mobile recharge calls. These cover beneficiary checks, listing, adding and deleting
 * beneficiaries, products, calling cards and price estimates, sending a recharge, history and
 * details, countries and operators, promotions, and auto-renewal bundles and updates. Every method
 * is asynchronous and takes a CancellationToken.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Countries;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Api.Dtos.MobileRecharge.Beneficiaries;
using BelteZo.Api.Dtos.MobileRecharge.Products;
using BelteZo.Api.Dtos.MobileRecharge.Promotions;
using BelteZo.Api.Dtos.Transfer.MobileRecharge;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static BelteZo.Api.Dtos.MobileRecharge.Promotions.MobileRechargePromotionDto;
using Beneficiaries = BelteZo.Api.Dtos.MobileRecharge.Beneficiaries;

namespace BelteZo.Api.Api.MobileRecharge
{
    public interface IMobileRechargeApi
    {
        /// <summary>
        /// Returns only a bool, so the caller learns whether the details passed the check but not
        /// why they failed.
        /// </summary>
        Task<bool> CheckMobileRechargeBeneficiaryDetailsAsync(MobileRechargeBeneficiaryDetailsCheckRequestDto beneficiaryDetails, CancellationToken cancellationToken);

        Task<PostMobileRechargeResponseDto> MobileRechargeSendTransferAsync(PostMobileRechargeRequestDto request, CancellationToken cancellationToken);

        /// <summary>
        /// rechargeType is a free string that narrows the list, and its allowed values are not
        /// fixed by this interface.
        /// </summary>
        Task<IReadOnlyList<MobileRechargeBeneficiaryDto>> GetMobileRechargeBeneficiariesAsync(string userId, string rechargeType, CancellationToken cancellationToken);

        /// <summary>
        /// Products are listed per beneficiary and filtered by a productType string.
        /// </summary>
        Task<IReadOnlyList<MobileRechargeProductDto>> GetMobileRechargeProductsAsync(string beneficiaryId, string productType, CancellationToken cancellationToken);

        /// <summary>
        /// Calling card products are chosen by operator name rather than by beneficiary.
        /// </summary>
        Task<IReadOnlyList<MobileRechargeProductDto>> GetMobileRechargeProductsCallingCardsAsync(string operatorName, CancellationToken cancellationToken);

        Task<MobileRechargeProductEstimatesDto> GetMobileRechargeProductEstimatePricesAsync(string productCode, CancellationToken cancellationToken);

        /// <summary>
        /// page and size are nullable, so callers can leave either one out.
        /// </summary>
        Task<IReadOnlyList<MobileRechargeDto>> GetMobileRechargeHistoryAsync(string userId, int? page, int? size, CancellationToken cancellationToken);

        Task<MobileRechargeDto> GetMobileRechargeDetailsAsync(string transactionId, CancellationToken cancellationToken);

        Task DeleteMobileRechargeBeneficiaryAsync(string beneficiaryId, CancellationToken cancellationToken);

        /// <summary>
        /// Returns the stored beneficiary, which is how the caller gets its beneficiaryId for the
        /// product and delete calls.
        /// </summary>
        Task<MobileRechargeBeneficiaryDto> AddMobileRechargeBeneficiaryAsync(MobileRechargePostBeneficiaryDto beneficiary, CancellationToken cancellationToken);

        Task<IReadOnlyList<CountryDto>> GetMobileRechargeCountriesAsync(CancellationToken cancellationToken);

        Task<IReadOnlyList<MobileRechargeOperatorDto>> GetMobileRechargeOperatorsAsync(string countryCode, CancellationToken cancellationToken);

        /// <summary>
        /// Reads the last international recharge status for one beneficiary.
        /// </summary>
        Task<MobileRechargeBeneficiaryStatusDto> GetIntlRechargeLastTransactionStatusAsync(string beneficiaryId, CancellationToken cancellationToken);

        Task<MobileRechargePromotionDto> GetMobileRechargePromotionAsync(CancellationToken cancellationToken);

        Task<MobileRechargeTransactionDetailsDto> GetMobileRechargeTransactionDetailsAsync(string productCode, CancellationToken cancellationToken);

        Task<IReadOnlyList<MobileRechargeProductDto>> GetMobileRechargeLocalCallingCardProductsAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Unlike GetMobileRechargeProductsAsync, this version pages by pageNumber and takes no
        /// productType filter.
        /// </summary>
        Task<IReadOnlyList<MobileRechargeProductDto>> GetMobileRechargeProductsV2Async(string beneficiaryId, int pageNumber, CancellationToken cancellationToken);
        Task<MobileRechargeAutoRenewalDeactivationDetailsDto> GetMobileRechargeAutoRenewalBundlesAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Turns auto recharge on or off for one beneficiary and product pair through isActive, and
        /// returns no result.
        /// </summary>
        Task UpdateAutoRechargeAsync(string beneficiaryId, string productCode, bool isActive, CancellationToken cancellationToken);
    }
}
