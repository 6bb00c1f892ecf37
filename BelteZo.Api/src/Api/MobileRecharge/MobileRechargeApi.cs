/*
 * Turns each mobile recharge operation into one HTTP request and returns the deserialized response
 * unchanged. Most routes are built by appending fixed segments and Escape-d identifiers to
 * UrlBase, with optional query parameters added through UrlHelpers.AddQueryParameters. The request
 * then goes through the inherited GetAsync, PostJsonAsync, PutJsonAsync or DeleteAsync. The class
 * keeps no fields of its own, so calls do not affect each other. Every await uses
 * ConfigureAwait(false), so the rest of a method does not have to resume on the caller's
 * synchronization context.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.Countries;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Api.Dtos.MobileRecharge.Beneficiaries;
using BelteZo.Api.Dtos.MobileRecharge.Products;
using BelteZo.Api.Dtos.MobileRecharge.Promotions;
using BelteZo.Api.Dtos.Transfer.MobileRecharge;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;

namespace BelteZo.Api.Api.MobileRecharge
{
    /// <summary>
    /// Client for the "mobilerecharge" module: beneficiaries, products, top-ups, history,
    /// promotions and auto-renewal. Every call is authenticated.
    /// </summary>
    public class MobileRechargeApi : ApiBase, IMobileRechargeApi
    {
        /// <summary>
        /// Overrides ApiBase's module name; GetMobileRechargeProductsV2Async also writes it
        /// directly after the host in its hand-built URL.
        /// </summary>
        protected internal override string Module => "mobilerecharge";

        /// <summary>
        /// Does nothing itself: the HTTP client, token manager, secure storage and serializer are
        /// passed straight to ApiBase.
        /// </summary>
        public MobileRechargeApi(IApiClient apiClient,
            ITokenManager tokenManager,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        /// <summary>
        /// Posts the DTO type produced by MobileRechargeBeneficiaryDetailsCheckAdapter as the JSON
        /// body and reads the response body as a bool; no query string is added.
        /// </summary>
        public async Task<bool> CheckMobileRechargeBeneficiaryDetailsAsync(MobileRechargeBeneficiaryDetailsCheckRequestDto beneficiaryDetails, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/beneficiaries/check";
            return await PostJsonAsync<bool>(url, beneficiaryDetails, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The top-up request goes as the JSON body to the /recharges collection, the same route
        /// under which GetMobileRechargeDetailsAsync reads a single recharge by transaction id.
        /// </summary>
        public async Task<PostMobileRechargeResponseDto> MobileRechargeSendTransferAsync(PostMobileRechargeRequestDto request, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/recharges";
            return await PostJsonAsync<PostMobileRechargeResponseDto>(url, request, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// userId becomes a path segment and rechargeType a query value, both passed through
        /// Escape; unlike the optional filters in GetMobileRechargeHistoryAsync, rechargeType is
        /// added with no null or blank check.
        /// </summary>
        public async Task<IReadOnlyList<MobileRechargeBeneficiaryDto>> GetMobileRechargeBeneficiariesAsync(string userId, string rechargeType, CancellationToken cancellationToken)
        {
            var url = UrlHelpers.AddQueryParameters(UrlBase + "/users/" + userId.Escape() + "/beneficiaries",
                ("rechargeType", rechargeType.Escape()));
            return await GetAsync<IReadOnlyList<MobileRechargeBeneficiaryDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Lists the products for one beneficiary, with productType added as a query value without
        /// a blank check; GetMobileRechargeProductsV2Async reads the paged form of the same
        /// beneficiary route.
        /// </summary>
        public async Task<IReadOnlyList<MobileRechargeProductDto>> GetMobileRechargeProductsAsync(string beneficiaryId, string productType, CancellationToken cancellationToken)
        {
            var url = UrlHelpers.AddQueryParameters(UrlBase + "/beneficiaries/" + beneficiaryId.Escape() + "/products",
                ("productType", productType.Escape()));
            return await GetAsync<IReadOnlyList<MobileRechargeProductDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Calling-card products are keyed by operator name rather than by beneficiary, so this
        /// lookup needs no beneficiary id.
        /// </summary>
        public async Task<IReadOnlyList<MobileRechargeProductDto>> GetMobileRechargeProductsCallingCardsAsync(string operatorName, CancellationToken cancellationToken)
        {
            var url = UrlHelpers.AddQueryParameters(UrlBase + "/calling-cards/products",
                ("operatorName", operatorName.Escape()));
            return await GetAsync<IReadOnlyList<MobileRechargeProductDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// productCode is a path segment here and in GetMobileRechargeTransactionDetailsAsync; only
        /// the last segment differs, estimates versus transaction-details.
        /// </summary>
        public async Task<MobileRechargeProductEstimatesDto> GetMobileRechargeProductEstimatePricesAsync(string productCode, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/products/" + productCode.Escape() + "/estimates";
            return await GetAsync<MobileRechargeProductEstimatesDto>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// A null page or size is left out of the query, so the server's paging applies.
        /// </summary>
        public async Task<IReadOnlyList<MobileRechargeDto>> GetMobileRechargeHistoryAsync(string userId, int? page, int? size, CancellationToken cancellationToken)
        {
            // Worked case: page 2 with a null size runs only the first branch, so only page=2 is
            // appended; with both null the bare route is requested.
            var url = UrlBase + "/users/" + userId.Escape() + "/recharges";
            if (page.HasValue)
                url = UrlHelpers.AddQueryParameters(url, ("page", page.Value.ToString()));
            if (size.HasValue)
                url = UrlHelpers.AddQueryParameters(url, ("size", size.Value.ToString()));
            return await GetAsync<IReadOnlyList<MobileRechargeDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<MobileRechargeDto> GetMobileRechargeDetailsAsync(string transactionId, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/recharges/" + transactionId.Escape();
            return await GetAsync<MobileRechargeDto>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends no body and reads no result; any exception thrown by DeleteAsync reaches the
        /// caller through the await.
        /// </summary>
        public async Task DeleteMobileRechargeBeneficiaryAsync(string beneficiaryId, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/beneficiaries/" + beneficiaryId.Escape();
            await DeleteAsync(url, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts to the same /beneficiaries collection whose items
        /// DeleteMobileRechargeBeneficiaryAsync removes by id, and returns the beneficiary DTO from
        /// the response.
        /// </summary>
        public async Task<MobileRechargeBeneficiaryDto> AddMobileRechargeBeneficiaryAsync(MobileRechargePostBeneficiaryDto beneficiary, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/beneficiaries";
            return await PostJsonAsync<MobileRechargeBeneficiaryDto>(url, beneficiary, null, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Reads the country list from this module's own route, separate from the /countries route
        /// of MoneyTransferApi.
        /// </summary>
        public async Task<IReadOnlyList<CountryDto>> GetMobileRechargeCountriesAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/countries";
            return await GetAsync<IReadOnlyList<CountryDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<MobileRechargeOperatorDto>> GetMobileRechargeOperatorsAsync(string countryCode, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/countries/" + countryCode.Escape() + "/operators";
            return await GetAsync<IReadOnlyList<MobileRechargeOperatorDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Uses the same beneficiary route as the product and delete calls, with
        /// last-recharge-status appended.
        /// </summary>
        public async Task<MobileRechargeBeneficiaryStatusDto> GetIntlRechargeLastTransactionStatusAsync(string beneficiaryId, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/beneficiaries/" + beneficiaryId.Escape() + "/last-recharge-status";
            return await GetAsync<MobileRechargeBeneficiaryStatusDto>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<MobileRechargePromotionDto> GetMobileRechargePromotionAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/promotion";
            return await GetAsync<MobileRechargePromotionDto>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<MobileRechargeTransactionDetailsDto> GetMobileRechargeTransactionDetailsAsync(string productCode, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/products/" + productCode.Escape() + "/transaction-details";
            return await GetAsync<MobileRechargeTransactionDetailsDto>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<MobileRechargeProductDto>> GetMobileRechargeLocalCallingCardProductsAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/calling-cards/local/products";
            return await GetAsync<IReadOnlyList<MobileRechargeProductDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The paged product list is version 2 of the route, e.g.
        /// "{Host}/mobilerecharge/v2/beneficiaries/{id}/products?pageNumber=1".
        /// </summary>
        public async Task<IReadOnlyList<MobileRechargeProductDto>> GetMobileRechargeProductsV2Async(string beneficiaryId, int pageNumber, CancellationToken cancellationToken)
        {
            // Built from the Host entry of ApiConfigurationManager.Environment rather than from
            // UrlBase, so the v2 segment can sit between the module name and the path; pageNumber
            // 1 gives the URL in the summary. pageNumber is an int, so it is formatted with
            // ToString() and not escaped.
            var url = UrlHelpers.AddQueryParameters($"{ApiConfigurationManager.Environment["Host"]}/{Module}/v2/beneficiaries/{beneficiaryId.Escape()}/products",
                ("pageNumber", pageNumber.ToString()));
            return await GetAsync<IReadOnlyList<MobileRechargeProductDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<MobileRechargeAutoRenewalDeactivationDetailsDto> GetMobileRechargeAutoRenewalBundlesAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/auto-renewal/bundles";
            return await GetAsync<MobileRechargeAutoRenewalDeactivationDetailsDto>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets auto-renewal for one beneficiary and product pair with a PUT; isActive carries the
        /// requested state and nothing is read back.
        /// </summary>
        public async Task UpdateAutoRechargeAsync(string beneficiaryId, string productCode, bool isActive, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/auto-renewal";
            var request = new UpdateAutoRenewalDto
            {
                beneficiaryId = beneficiaryId,
                productCode = productCode,
                IsActive = isActive
            };
            await PutJsonAsync(url, request, cancellationToken).ConfigureAwait(false);
        }
    }
}
