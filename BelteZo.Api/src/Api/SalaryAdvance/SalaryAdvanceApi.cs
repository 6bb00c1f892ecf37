/*
 * Wraps the salary advance endpoints of the backend: eligibility, criteria, service fee, loan
 * offer, labour card lookup and active status. Each method builds a URL from UrlBase and hands it
 * to an ApiBase helper, GET for lookups and JSON POST for eligibility and the offer, always with
 * authenticate: true. The class holds no state of its own, so calls can be made in any order.
 */
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.SalaryAdvance;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;

namespace BelteZo.Api.Api.SalaryAdvance
{
    /// <summary>
    /// Salary advance endpoints. All of them need the signed-in user's token.
    /// </summary>
    public class SalaryAdvanceApi : ApiBase, ISalaryAdvanceApi
    {
        /// <summary>
        /// No VersionNumber override is given here, unlike SubscriptionsApi, so the base class
        /// default applies to this module.
        /// </summary>
        protected internal override string Module => "salary-advance";

        /// <summary>
        /// All four dependencies go to ApiBase unchanged; the class keeps no fields.
        /// </summary>
        public SalaryAdvanceApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {

        }

        /// <summary>
        /// Uses the "-v2" eligibility path within this module.
        /// </summary>
        public async Task<SalaryAdvanceEligibilityResponseDto> GetUserSalaryAdvanceEligibilityAsync(SalaryAdvanceEligibilityRequestDto request, CancellationToken cancellationToken)
        {
            string url = $@"{UrlBase}/check-eligibility-v2";

            // The request DTO is serialized as the body as given, with no extra headers beyond
            // what ApiBase adds.
            return await PostJsonAsync<SalaryAdvanceEligibilityResponseDto>(url, request, headers: null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<SalaryAdvanceCriteriaDto> GetSalaryAdvanceCriteriaAsync(string nationality, CancellationToken cancellationToken)
        {
            // Query values go through AddQueryParameters, unlike the path-built URLs elsewhere.
            var url = UrlHelpers.AddQueryParameters($"{UrlBase}/eligibility-criteria", ("nationality", nationality));

            // This GetAsync overload takes no headers argument.
            return await GetAsync<SalaryAdvanceCriteriaDto>(url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        /// <summary>
        /// Amount is sent as an integer in the query string, for example amount=500. Fractional
        /// amounts cannot be expressed.
        /// </summary>
        public async Task<SalaryAdvanceFeeDto> GetSalaryAdvanceFeeAsync(int amount, CancellationToken cancellationToken)
        {
            // The int is turned into text with ToString(), so the key is always "amount" and the
            // value is whole digits; negative values are not rejected here.
            var url = UrlHelpers.AddQueryParameters($"{UrlBase}/service-fee", ("amount", amount.ToString()));

            return await GetAsync<SalaryAdvanceFeeDto>(url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<SalaryAdvanceResponseBaseDto> PostSalaryAdvanceRequestAsync(PostSalaryAdvanceRequestDto offerLoanRequest, CancellationToken cancellationToken)
        {
            var url = $@"{UrlBase}/offer-loan";

            // The caller's DTO is posted unchanged, and the response is read as the base response
            // DTO type.
            return await PostJsonAsync<SalaryAdvanceResponseBaseDto>(url, offerLoanRequest, headers: null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<LabourCardDto> GetLabourCardDetailsAsync(string labourCardId, CancellationToken cancellationToken)
        {
            // The id is a query value, not a path segment, so the endpoint path stays fixed for
            // every card.
            var url = UrlHelpers.AddQueryParameters($"{UrlBase}/labour-card-eligibility", ("labourCardId", labourCardId));


            return await GetAsync<LabourCardDto>(url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<SalaryAdvanceActiveStatusDto> GetSalaryAdvanceStatusAsync(string citizenId, CancellationToken cancellationToken)
        {
            // Same pattern as the labour card lookup, keyed by citizenId.
            var url = UrlHelpers.AddQueryParameters($"{UrlBase}/salary-advance-active-status", ("citizenId", citizenId));


            return await GetAsync<SalaryAdvanceActiveStatusDto>(url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }
    }
}
