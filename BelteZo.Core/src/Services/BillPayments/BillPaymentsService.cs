/*
 * Connects the bill payment and Nol recharge API to app models. Each method adapts the incoming
 * request to an API DTO where needed, awaits the API with ConfigureAwait(false), and adapts the
 * DTO result into models. A new adapter instance is created on each call. The country list is the
 * only cached data: the local cache is read first, and the API is called only when the cache
 * yields no countries, after which the fetched list is written back. Both payment-posting methods
 * turn off the card balance and transaction cache flags in Globals after the call returns, so that
 * later reads go past the cached values.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.BillPayments;
using BelteZo.Api.Api.BillPayments;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;
using BelteZo.Repository.CacheManagement.Adapters;
using BelteZo.Repository.CacheManagement.Tables;
using BelteZo.Repository.Cache;
using BelteZo.Repository.Users;

namespace BelteZo.Core.Services.BillPayments
{
    public class BillPaymentsService : IBillPaymentsService
    {
        private readonly IBillPaymentsApi _billPaymentsApi;
        /// <summary>
        /// Used only by GetBillPaymentCountriesAsync, to read and fill the country cache.
        /// </summary>
        private readonly ICacheService _cacheService;
        /// <summary>
        /// Handed to the country cache adapter for converting between cache rows and Country
        /// models.
        /// </summary>
        private readonly IJsonSerializer _jsonSerializer;

        public BillPaymentsService(
            IBillPaymentsApi billPaymentsApi,
            IUsersRepository usersRepository,
            ICacheService cacheService,
            IJsonSerializer jsonSerializer)
        {
            _billPaymentsApi = billPaymentsApi;
            _cacheService = cacheService;
            _jsonSerializer = jsonSerializer;
        }

        public async Task<BillPaymentTransactionsDetail> GetBillPaymentTransactionDetailsAsync(
            string transactionId,
            CancellationToken cancellationToken)
        {
            // The transaction id goes to the API unchanged, and the adapter turns the DTO into the
            // app's detail model.
            var result = await _billPaymentsApi.GetBillPaymentTransactionDetailsAsync(transactionId, cancellationToken)
                .ConfigureAwait(false);
            return new BillPaymentTransactionsDetailAdapter().Adapt(result);
        }

        public async Task<Biller> PostBillerAsync(AddBillerPostRequest addBillerPostRequest,
            CancellationToken cancellationToken)
        {
            // The model request is converted to the API DTO before sending, and the returned DTO
            // becomes a Biller.
            var result =
                await _billPaymentsApi.PostBillerAsync(new AddBillerAdapter().Adapt(addBillerPostRequest), cancellationToken)
                    .ConfigureAwait(false);
            return new BillerAdapter().Adapt(result);
        }

        public async Task<IReadOnlyList<BillPaymentTransactions>> GetBillPaymentTransactionsAsync(BillPaymentsTransactionRequest billPaymentsTransactionRequest, CancellationToken cancellationToken)
        {
            var result = await _billPaymentsApi.GetBillPaymentTransactionsAsync(billPaymentsTransactionRequest, cancellationToken)
                .ConfigureAwait(false);
            // The same transactions adapter also serves the Nol recharge transaction list below.
            return new BillPaymentTransactionsAdapter().Adapt(result);
        }

        public async Task<IReadOnlyList<Category>> GetCategoriesAsync(string countryCode2, CancellationToken cancellationToken)
        {
            var result = await _billPaymentsApi.GetCategoriesAsync(countryCode2, cancellationToken)
                .ConfigureAwait(false);
            return new CategoryAdapter().Adapt(result);
        }

        public async Task<IReadOnlyList<BillPaymentProvider>> GetProvidersAsync(
            string countryCode, int categoryId, CancellationToken cancellationToken)
        {
            var result = await _billPaymentsApi.GetProvidersAsync(countryCode, categoryId, cancellationToken)
                .ConfigureAwait(false);
            return new BillPaymentProviderAdapter().Adapt(result);
        }

        public async Task<IReadOnlyList<BillerField>> GetBillerFieldsAsync(
            int categoryId, int providerId, int subProviderId, CancellationToken cancellationToken)
        {
            var result = await _billPaymentsApi.GetBillerFieldsAsync(categoryId, providerId, subProviderId, cancellationToken)
                .ConfigureAwait(false);
            return new BillerFieldAdapter().Adapt(result);
        }

        public async Task<IReadOnlyList<Biller>> GetBillersAsync(CancellationToken cancellationToken)
        {
            var result = await _billPaymentsApi.GetBillersAsync(cancellationToken)
                .ConfigureAwait(false);
            return new BillerAdapter().Adapt(result);
        }

        public async Task DeleteBillerAsync(string billerId, CancellationToken cancellationToken)
        {
            // Nothing is returned, so callers learn only that the API call completed.
            await _billPaymentsApi.DeleteBillerAsync(billerId, cancellationToken).ConfigureAwait(false);
        }

        public async Task<BillPaymentSummaryResponse> GetBillSummaryAsync(
            BillPaymentSummaryRequest billsummaryPostRequest, CancellationToken cancellationToken)
        {
            // The summary request is adapted before the call, just as the payment request is
            // below.
            var request = new BillPaymentSummaryRequestAdapter().Adapt(billsummaryPostRequest);
            var result = await _billPaymentsApi.GetBillSummaryAsync(request, cancellationToken)
                .ConfigureAwait(false);
                
            return new BillPaymentSummaryResponseAdapter().Adapt(result);
        }

        public async Task<BillProcessPaymentResponse> PostProcessPayment(ProcessPaymentRequest request, CancellationToken cancellationToken)
        {
            var processPaymentRequest = new ProcessPaymentRequestAdapter().Adapt(request);
            var result = await _billPaymentsApi.PostProcessPaymentAsync(processPaymentRequest, cancellationToken)
                .ConfigureAwait(false);

            // Backend has updated the balance, so we need to update the local cache
            Globals.IsCardBalanceCacheEnabled = false;
            // Both flags are set only after the API call completes without throwing, so a failed
            // payment leaves the caches enabled.
            Globals.IsCardTransactionsCacheEnabled = false;
            
            return new BillProcessPaymentResponseAdapter().Adapt(result);
        }

        public async Task GetFetchAmountDue(string billerId, CancellationToken cancellationToken)
        {
            // Any result of the API call is not passed back to callers.
            await _billPaymentsApi.GetFetchAmountDue(billerId, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<Country>> GetBillPaymentCountriesAsync(CancellationToken cancellationToken)
        {
            // One adapter converts in both directions: cache rows to countries when reading, and
            // countries to cache rows when inserting.
            var adapter = new BillPaymentsCountryCacheAdapter(_jsonSerializer);

            var bill_Payment_Countries = await _cacheService
                .GetAllAsync<BillPaymentsCountryCache>()
                .ConfigureAwait(false);
                
            var countries = adapter.Adapt(bill_Payment_Countries);

            // An empty result triggers the API fetch. For example, if the API itself returns no
            // countries, nothing useful is cached, and the next call fetches again.
            if (!countries.Any())
            {
                var result = await _billPaymentsApi.GetBillPaymentCountriesAsync(cancellationToken)
                    .ConfigureAwait(false);

                countries = new CountryAdapter().Adapt(result);

                // The insert happens only on the fetch path, so rows already in the cache are
                // never written twice by this method.
                await _cacheService.InsertAsync(adapter.Adapt(countries))
                    .ConfigureAwait(false);
            }

            // The list comes from the cache when it held countries, and from the API otherwise.
            return countries;
        }

        public async Task<IReadOnlyList<Biller>> GetNolRechargeDetailsAsync(
         CancellationToken cancellationToken)
        {
            var result = await _billPaymentsApi.GetNolRechargeDetailsAsync(cancellationToken)
                .ConfigureAwait(false);
            // Nol recharge details come back in the same Biller shape as GetBillersAsync.
            return new BillerAdapter().Adapt(result);
        }

        public async Task<IReadOnlyList<BillPaymentTransactions>> GetNolRechargeTransactionsAsync(
            BillPaymentsTransactionRequest billPaymentsTransactionRequest, CancellationToken cancellationToken)
        {
            var result = await _billPaymentsApi.GetNolRechargeTransactionsAsync(billPaymentsTransactionRequest, cancellationToken)
                .ConfigureAwait(false);
            return new BillPaymentTransactionsAdapter().Adapt(result);
        }

        public async Task<IReadOnlyList<NolProviderField>> GetNolProviderFieldsAsync(
            CancellationToken cancellationToken)
        {
            var result = await _billPaymentsApi.GetNolProviderFieldsAsync(cancellationToken)
                .ConfigureAwait(false);
            // NolCardTransactionsAdapter produces the NolProviderField list that is returned here.
            return new NolCardTransactionsAdapter().Adapt(result);
        }

        public async Task<BillProcessPaymentResponse> PostNolRechargePaymentAsync(ProcessPaymentRequest request, CancellationToken cancellationToken)
        {
            // This method shares its request adapter, its response adapter and the cache-flag
            // reset with PostProcessPayment.
            var processPaymentRequest = new ProcessPaymentRequestAdapter().Adapt(request);
            var result = await _billPaymentsApi.PostNolRechargePaymentAsync(processPaymentRequest, cancellationToken)
                .ConfigureAwait(false);

            // Backend has updated the balance, so we need to update the local cache
            Globals.IsCardBalanceCacheEnabled = false;
            // As in PostProcessPayment, the flags are cleared only after the API call returns
            // without an exception.
            Globals.IsCardTransactionsCacheEnabled = false;

            return new BillProcessPaymentResponseAdapter().Adapt(result);
        }
    }
}
