/*
 * Declares the asynchronous bill payment calls. These cover categories, providers and biller
 * fields, saved billers, bill summaries, payments and transaction lists, plus a parallel set of
 * Nol recharge calls. Every method takes a CancellationToken. Results are DTOs, and only the two
 * transaction-list methods take a model type, BillPaymentsTransactionRequest, as input.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Api.Dtos.Countries;
using BelteZo.Models.BillPayments;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.BillPayments
{
    public interface IBillPaymentsApi
    {
        Task<BillPaymentTransactionsDetailDto> GetBillPaymentTransactionDetailsAsync(string transactionId, CancellationToken cancellationToken);

        Task<IReadOnlyList<BillPaymentTransactionsDto>> GetBillPaymentTransactionsAsync(BillPaymentsTransactionRequest billPaymentsTransactionRequest, CancellationToken cancellationToken);

        /// <summary>
        /// Categories are looked up by a parameter named countryCode2, while GetProvidersAsync
        /// names its country parameter countryCode.
        /// </summary>
        Task<IReadOnlyList<CategoryDto>> GetCategoriesAsync(string countryCode2, CancellationToken cancelationToken);

        Task<IReadOnlyList<BillPaymentProviderDto>> GetProvidersAsync(string countryCode, int categoryId, CancellationToken cancelationToken);

        /// <summary>
        /// Fields are requested for one category, provider and sub-provider combination, passed as
        /// three integers.
        /// </summary>
        Task<IReadOnlyList<BillerFieldDto>> GetBillerFieldsAsync(int categoryId, int providerId, int subProviderId, CancellationToken cancelationToken);

        Task<BillerDto> PostBillerAsync(AddBillerPostRequestDto addBillerPostRequest, CancellationToken cancellationToken);

        Task<IReadOnlyList<BillerDto>> GetBillersAsync(CancellationToken cancelationToken);

        /// <summary>
        /// Completes with no result, so success is signalled only by the task finishing without an
        /// error.
        /// </summary>
        Task DeleteBillerAsync(string billerId, CancellationToken cancellationToken);

        Task<BillPaymentSummaryResponseDto> GetBillSummaryAsync(BillPaymentSummaryRequestDto billsummaryPostRequest, CancellationToken cancellationToken);

        Task<BillProcessPaymentResponseDto> PostProcessPaymentAsync(ProcessPaymentRequestDto request, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a plain Task, so no amount is handed back through this call's result.
        /// </summary>
        Task GetFetchAmountDue(string billerId, CancellationToken cancellationToken);

        Task<IReadOnlyList<CountryDto>> GetBillPaymentCountriesAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Nol recharge details come back as BillerDto items, the same shape as the saved billers
        /// from GetBillersAsync.
        /// </summary>
        Task<IReadOnlyList<BillerDto>> GetNolRechargeDetailsAsync(CancellationToken cancelationToken);

        /// <summary>
        /// Takes the same request model and returns the same item type as
        /// GetBillPaymentTransactionsAsync.
        /// </summary>
        Task<IReadOnlyList<BillPaymentTransactionsDto>> GetNolRechargeTransactionsAsync(BillPaymentsTransactionRequest billPaymentsTransactionRequest, CancellationToken cancellationToken);

        Task<IReadOnlyList<NolProviderFieldDto>> GetNolProviderFieldsAsync(CancellationToken cancelationToken);

        /// <summary>
        /// Uses the same request and response types as PostProcessPaymentAsync.
        /// </summary>
        Task<BillProcessPaymentResponseDto> PostNolRechargePaymentAsync(ProcessPaymentRequestDto request, CancellationToken cancellationToken);
    }
}
