/*
 * Wraps the salary-advance endpoints for eligibility, criteria, fees, loan offers, active status
 * and labour-card checks. Lookups build a GET URL under UrlBase with their inputs as query
 * parameters, while the eligibility check and the loan offer POST a JSON body. Each method awaits
 * one ApiBase helper with authentication requested and returns the deserialized DTO. The class
 * holds no state of its own, so its calls need no set order.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.EWA;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.EWA
{
    /// <summary>
    /// Client for the "ewa" salary-advance module; query values go through AddQueryParameters.
    /// </summary>
    public class EWAApi : ApiBase, IEWAApi
    {
        /// <summary>
        /// Route segment that UrlBase is built from for every call in this class.
        /// </summary>
        protected internal override string Module => "ewa";

        public EWAApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
            : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        /// <summary>
        /// Despite the Get name this is a POST, with the eligibility request sent as the JSON body
        /// and the reply read into EWAEligibilityResponseDto.
        /// </summary>
        public async Task<EWAEligibilityResponseDto> GetUserEWAEligibilityAsync(EWAEligibilityRequestDto request, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/check-eligibility";
            return await PostJsonAsync<EWAEligibilityResponseDto>(url, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        /// <summary>
        /// nationality goes to AddQueryParameters as given, with no trimming or checks here, so any
        /// encoding is left to that helper.
        /// </summary>
        public async Task<EWACriteriaDto> GetEWACriteriaAsync(string nationality, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/eligibility-criteria".AddQueryParameters(("nationality", nationality));
            return await GetAsync<EWACriteriaDto>(url, cancellationToken, true).ConfigureAwait(false);
        }

        public async Task<EWAFeeDto> GetEWAFeeAsync(int amount, string corporateId, CancellationToken cancellationToken)
        {
            // amount is an int, so only whole amounts can be quoted; corporateId is passed as
            // given.
            var url = $"{UrlBase}/service-fee".AddQueryParameters(("amount", amount.ToString()), ("corporateId", corporateId));
            return await GetAsync<EWAFeeDto>(url, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends the loan offer request as the JSON body; the reply is read into the shared
        /// EWAResponseBaseDto.
        /// </summary>
        public async Task<EWAResponseBaseDto> PostEWARequestAsync(PostEWARequestDto offerLoanRequest, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/offer-loan";
            return await PostJsonAsync<EWAResponseBaseDto>(url, offerLoanRequest, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        /// <summary>
        /// citizenId travels as a query parameter rather than as a path segment.
        /// </summary>
        public async Task<EWAActiveStatusDto> GetEWAStatusAsync(string citizenId, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/ewa-active-status".AddQueryParameters(("citizenId", citizenId));
            return await GetAsync<EWAActiveStatusDto>(url, cancellationToken, true).ConfigureAwait(false);
        }

        /// <summary>
        /// Return type is qualified with Dtos to pick that namespace's LabourCardDto.
        /// </summary>
        public async Task<Dtos.LabourCardDto> GetLabourCardDetailsAsync(string labourCardId, CancellationToken cancellationToken)
        {
            // labourCardId is a query parameter on the labour-card-eligibility route.
            var url = $"{UrlBase}/labour-card-eligibility".AddQueryParameters(("labourCardId", labourCardId));
            return await GetAsync<Dtos.LabourCardDto>(url, cancellationToken, true).ConfigureAwait(false);
        }
    }
}
