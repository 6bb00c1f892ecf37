/*
 * Bill payment operations against a biller catalogue. Lookups narrow step by step:
 * GetProvidersAsync takes a categoryId, and GetBillerFieldsAsync takes categoryId, providerId and
 * subProviderId. After that, PostBillerAsync saves a biller, and GetBillSummaryAsync and
 * PostProcessPayment handle paying. The Nol members reuse the Biller, BillPaymentTransactions and
 * BillProcessPaymentResponse types of the general flow.
 */
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.BillPayments
{
    public interface IBillPaymentsService
    {
        Task<IReadOnlyList<BillPaymentTransactions>> GetBillPaymentTransactionsAsync(BillPaymentsTransactionRequest billPaymentsTransactionRequest, CancellationToken cancellationToken);

        Task<BillPaymentTransactionsDetail> GetBillPaymentTransactionDetailsAsync(string transactionId, CancellationToken cancellationToken);

        Task<IReadOnlyList<Category>> GetCategoriesAsync(string countryCode2, CancellationToken cancellationToken);

        Task<IReadOnlyList<BillPaymentProvider>> GetProvidersAsync(string countryCode, int categoryId, CancellationToken cancellationToken);

        Task<IReadOnlyList<BillerField>> GetBillerFieldsAsync(int categoryId, int providerId, int subProviderId, CancellationToken cancellationToken);

        Task<Biller> PostBillerAsync(AddBillerPostRequest addBillerPostRequest, CancellationToken cancellationToken);

        Task<IReadOnlyList<Biller>> GetBillersAsync(CancellationToken cancellationToken);

        Task DeleteBillerAsync(string billerId, CancellationToken cancellationToken);

        Task<BillPaymentSummaryResponse> GetBillSummaryAsync(BillPaymentSummaryRequest billsummaryPostRequest, CancellationToken cancellationToken);

        Task<BillProcessPaymentResponse> PostProcessPayment(ProcessPaymentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a plain Task with no result, so any amount due that it fetches is not handed
        /// back through this signature.
        /// </summary>
        Task GetFetchAmountDue(string billerId, CancellationToken cancellationToken);

        Task<IReadOnlyList<Country>> GetBillPaymentCountriesAsync(CancellationToken cancellationToken);

        Task<IReadOnlyList<Biller>> GetNolRechargeDetailsAsync(CancellationToken cancellationToken);

        Task<IReadOnlyList<BillPaymentTransactions>> GetNolRechargeTransactionsAsync(BillPaymentsTransactionRequest billPaymentsTransactionRequest, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike GetBillerFieldsAsync, this takes no category or provider IDs; the Nol field set
        /// is fetched with only a token.
        /// </summary>
        Task<IReadOnlyList<NolProviderField>> GetNolProviderFieldsAsync(CancellationToken cancelationToken);

        Task<BillProcessPaymentResponse> PostNolRechargePaymentAsync(ProcessPaymentRequest request, CancellationToken cancellationToken);
        
    }
}
