/*
 * Turns the bill payment server routes into typed calls. Each method builds a path under UrlBase
 * from its arguments and hands it to the shared GET, POST or DELETE helper, which returns the
 * deserialized DTO. Read calls cover categories, providers, biller fields, countries, saved
 * billers and transaction history. Write calls add or delete a saved biller, request a bill
 * summary and process a payment. A second group repeats the biller and transaction queries for one
 * provider, chosen by a fixed provider code, and adds separate field and payment routes for it.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Api.Dtos.Countries;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Api.BillPayments
{
    public class BillPaymentsApi : ApiBase, IBillPaymentsApi
    {
        /// <summary>
        /// Every path below is appended to UrlBase, with Module set to billpayment for this API.
        /// </summary>
        protected internal override string Module => "billpayment";

        public BillPaymentsApi(IApiClient apiClient,
            ITokenManager tokenManager,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        public async Task<BillPaymentTransactionsDetailDto> GetBillPaymentTransactionDetailsAsync(string transactionId, CancellationToken cancellationToken)
        {
            // The transaction id is joined into the path as given, so it must already be usable as
            // a path segment.
            var httpRequestUrl = UrlBase + "/transaction-detail/" + transactionId;
            return await GetAsync<BillPaymentTransactionsDetailDto>(httpRequestUrl, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<BillPaymentTransactionsDto>> GetBillPaymentTransactionsAsync(
            BillPaymentsTransactionRequest billPaymentsTransactionRequest, CancellationToken cancellationToken)
        {
            // Paging comes from the request object, which must not be null. For PageSize 20 and
            // PageNumber 1, pageSize=20 and pageNumber=1 are added to /transactions as query
            // parameters.
            var httpRequestUrl = UrlHelpers.AddQueryParameters(UrlBase + "/transactions",
                ("pageSize", billPaymentsTransactionRequest.PageSize.ToString()),
                ("pageNumber", billPaymentsTransactionRequest.PageNumber.ToString())
            );
            return await GetAsync<IReadOnlyList<BillPaymentTransactionsDto>>(httpRequestUrl, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<CategoryDto>> GetCategoriesAsync(string countryCode2, CancellationToken cancelationToken)
        {
            var uri = UrlBase + "/categories/" + countryCode2;
            return await GetAsync<IReadOnlyList<CategoryDto>>(uri, cancelationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<BillPaymentProviderDto>> GetProvidersAsync(string countryCode, int categoryId, CancellationToken cancelationToken)
        {
            // Both arguments become path segments: country US and category 5 give /providers/US/5.
            var uri = UrlBase + "/providers/" + countryCode + "/" + categoryId;
            return await GetAsync<IReadOnlyList<BillPaymentProviderDto>>(uri, cancelationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<BillerFieldDto>> GetBillerFieldsAsync(int categoryId, int providerId, int subProviderId, CancellationToken cancelationToken)
        {
            var uri = UrlBase + "/fields/" + categoryId + "/" + providerId;
            // The sub-provider is optional, and only a positive id adds subProviderId to the
            // query. For category 3, provider 7 and sub-provider 0, the path stays /fields/3/7.
            // With sub-provider 12, subProviderId=12 is added.
            if (subProviderId > 0)
                uri = UrlHelpers.AddQueryParameters(uri, ("subProviderId", subProviderId.ToString()));
            return await GetAsync<IReadOnlyList<BillerFieldDto>>(uri, cancelationToken).ConfigureAwait(false);
        }

        public async Task<BillerDto> PostBillerAsync(AddBillerPostRequestDto addBillerPostRequest, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/user/biller";
            // The request DTO is sent as the JSON body, and the response is read as the stored
            // biller.
            return await PostJsonAsync<BillerDto>(url, addBillerPostRequest, null, cancellationToken);
        }

        public async Task DeleteBillerAsync(string billerId, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/user/biller/" + billerId;
            // The biller id appears both in the path and as the second argument to DeleteAsync.
            await DeleteAsync(url, billerId, cancellationToken).ConfigureAwait(false);
        }

        public async Task<BillProcessPaymentResponseDto> PostProcessPaymentAsync(ProcessPaymentRequestDto request, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/user/biller/process-payment";
            return await PostJsonAsync<BillProcessPaymentResponseDto>(url, request, null, cancellationToken);
        }

        public async Task<IReadOnlyList<BillerDto>> GetBillersAsync(CancellationToken cancelationToken)
        {
            var uri = UrlBase + "/user/billers";
            return await GetAsync<IReadOnlyList<BillerDto>>(uri, cancelationToken).ConfigureAwait(false);
        }

        public async Task<BillPaymentSummaryResponseDto> GetBillSummaryAsync(BillPaymentSummaryRequestDto billsummaryPostRequest, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/user/biller/bill-summary";
            // Despite the Get prefix, this sends a POST with the summary request as its JSON body.
            return await PostJsonAsync<BillPaymentSummaryResponseDto>(url, billsummaryPostRequest, null, cancellationToken).ConfigureAwait(false);
        }

        public async Task GetFetchAmountDue(string billerId, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/user/biller/fetch-amount-due/" + billerId;
            // The response is read as BillPaymentSummaryResponse but not returned, so callers get
            // only the completion of the task.
            await GetAsync<BillPaymentSummaryResponse>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<CountryDto>> GetBillPaymentCountriesAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/countries";
            return await GetAsync<IReadOnlyList<CountryDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<BillerDto>> GetNolRechargeDetailsAsync(CancellationToken cancelationToken)
        {
            var uri = UrlBase + "/user/billers";
            // Uses the same route as GetBillersAsync, narrowed by a fixed providerCode query
            // parameter. GetNolRechargeTransactionsAsync uses the same literal, so the two must
            // change together.
            uri = UrlHelpers.AddQueryParameters(uri, ("providerCode", "784000000000014"));
            return await GetAsync<IReadOnlyList<BillerDto>>(uri, cancelationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<BillPaymentTransactionsDto>>
            GetNolRechargeTransactionsAsync(BillPaymentsTransactionRequest billPaymentsTransactionRequest, CancellationToken cancellationToken)
        {
            // providerCode is added first, followed by the same paging parameters as
            // GetBillPaymentTransactionsAsync.
            var httpRequestUrl = UrlHelpers.AddQueryParameters(UrlBase + "/transactions",
                ("providerCode", "784000000000014"),
                ("pageSize", billPaymentsTransactionRequest.PageSize.ToString()),
                ("pageNumber", billPaymentsTransactionRequest.PageNumber.ToString())
            );
            return await GetAsync<IReadOnlyList<BillPaymentTransactionsDto>>(httpRequestUrl, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<NolProviderFieldDto>> GetNolProviderFieldsAsync(CancellationToken cancelationToken)
        {
            var uri = UrlBase + "/nol-fields";
            return await GetAsync<IReadOnlyList<NolProviderFieldDto>>(uri, cancelationToken).ConfigureAwait(false);
        }

        public async Task<BillProcessPaymentResponseDto> PostNolRechargePaymentAsync(ProcessPaymentRequestDto request, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/user/nol-payment";
            // Uses the same request and response types as PostProcessPaymentAsync but posts to the
            // separate nol-payment route.
            return await PostJsonAsync<BillProcessPaymentResponseDto>(url, request, null, cancellationToken);
        }
    }
}
