/*
 * Declares the asynchronous mobile recharge contract, split by the existing markers into V1 and V2
 * groups. V1 covers beneficiaries (check, list, add, delete, last transaction status), products
 * and calling cards, price estimates, posting a recharge, history, details, countries, operators
 * and promotions. V2 adds paged products and auto-recharge management.
 */
using BelteZo.Models.Api;
using BelteZo.Models.Api.Products;
using BelteZo.Models;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Core.Services.MobileRecharge
{
    public interface IMobileRechargeService
    {
        // V1
        Task<bool> CheckMobileRechargeBeneficiaryDetailsAsync(string name, string code, string phoneNumber, CancellationToken cancellationToken);

        Task<IReadOnlyList<MobileRechargeBeneficiary>> GetMobileRechargeBeneficiariesAsync(string rechargeType, CancellationToken cancellationToken);

        /// <summary>
        /// Products are requested for one beneficiary id and narrowed by a productType string.
        /// </summary>
        Task<IReadOnlyList<MobileRechargeProduct>> GetMobileRechargeProductsAsync(string beneficiaryId, string productType, CancellationToken cancellationToken);

        Task<IReadOnlyList<MobileRechargeProduct>> GetMobileRechargeCallingCardsAsync(string mobileOperator, CancellationToken cancellationToken);

        /// <summary>
        /// Returns nullable MobileRechargeProductEstimates for one product code, so callers must
        /// handle null.
        /// </summary>
        Task<MobileRechargeProductEstimates?> UpdateMobileRechargeProductPricesAsync(string productCode, CancellationToken cancellationToken);

        Task<PostMobileRecharge> PostMobileRechargeAsync(PostMobileRechargeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// Both page arguments are nullable ints. The returned list is also nullable, so callers
        /// must check for null as well as for an empty list.
        /// </summary>
        Task<IReadOnlyList<BelteZo.Models.Api.MobileRecharge>?> GetMobileRechargeHistoryAsync(int? pageSize, int? pageNumber, CancellationToken cancellationToken);

        Task<BelteZo.Models.Api.MobileRecharge?> GetMobileRechargeDetailsAsync(string mobileRechargeId, CancellationToken cancellationToken);

        Task<MobileRechargeBeneficiary> AddMobileRechargeBeneficiaryAsync(MobileRechargePostBeneficiaryDetails beneficiary, CancellationToken cancellationToken);

        Task DeleteMobileRechargeBeneficiaryAsync(string beneficiaryId, CancellationToken cancellationToken);

        Task<IReadOnlyList<Country>?> GetMobileRechargeCountriesAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Returns a nullable Country. GetMobileRechargeOperatorsAsync takes the same countryCode2
        /// string, so one code can resolve both a country and its operators.
        /// </summary>
        Task<Country?> GetCountryFromCode2Async(string countryCode2, CancellationToken cancellationToken);

        Task<IReadOnlyList<MobileRechargeOperator>> GetMobileRechargeOperatorsAsync(string countryCode2, CancellationToken cancellationToken);

        Task<MobileRechargeBeneficiaryStatus> GetIntlRechargeLastTransactionStatusAsync(string beneficiaryId, CancellationToken cancellationToken);

        Task<MobileRechargePromotion?> GetMobileRechargePromotionAsync(CancellationToken cancellationToken);

        Task<MobileRechargeTransactionDetails?> GetMobileRechargeTransactionDetailsAsync(string productCode, CancellationToken cancellationToken);

        Task<IReadOnlyList<MobileRechargeProduct>> GetMobileRechargeLocalCallingCardProductsAsync(CancellationToken cancellationToken);

        // V2
        Task<IReadOnlyList<MobileRechargeProduct>> GetMobileRechargeProductsV2Async(string beneficiaryId, int pageNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Switches auto-recharge on or off, using isActive, for one beneficiary and product code;
        /// it returns no value.
        /// </summary>
        Task UpdateAutoRechargeAsync(string beneficiaryId, string productCode, bool isActive, CancellationToken cancellationToken);

        /// <summary>
        /// Returns one MobileRechargeAutoRenewalDeactivationDetails object rather than a list.
        /// </summary>
        Task<MobileRechargeAutoRenewalDeactivationDetails> GetMobileRechargeAutoRenewalBundlesAsync(CancellationToken cancellationToken);
    }
}
