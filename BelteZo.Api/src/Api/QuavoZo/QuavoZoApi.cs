/*
 * Calls the membership routes for QuavoZo. Reads cover its details, lucky draw winners, life
 * insurance relationships, supported countries and certificate. Writes subscribe, unsubscribe, add
 * a nominee and update one. Every path is UrlBase followed by /quavozo. Most calls return the
 * helper's task directly, while subscribe and the two nominee writes await it with
 * ConfigureAwait(false).
 */
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.QuavoZo;

namespace BelteZo.Api.Api.QuavoZo
{
    public class QuavoZoApi : ApiBase, IQuavoZoApi
    {
        public QuavoZoApi(IApiClient apiClient,
            ITokenManager tokenManager,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        /// <summary>
        /// All routes below start with "/quavozo" under this module segment.
        /// </summary>
        protected internal override string Module => "membership";

        public Task<ValuePropsQuavoZoDto> GetQuavoZoDetails(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/quavozo";
            // The helper's task is returned without await, so the caller's own await observes its
            // result and any exception it raises.
            return GetAsync<ValuePropsQuavoZoDto>(url, cancellationToken);
        }

        public Task<UnSubscribeQuavoZoResponseDto> UnSubscribe(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/quavozo/unsubscribe";
            // The PUT is sent with a null body, so the route alone says what is being changed.
            return PutJsonAsync<UnSubscribeQuavoZoResponseDto>(url, null, cancellationToken);
        }

        public async Task<SubscribeQuavoZoResponseDto> Subscribe(QuavoZoSubscribeRequestDto request, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/quavozo/subscribe";
            // The subscribe request goes out as the JSON body of a POST.
            return await PostJsonAsync<SubscribeQuavoZoResponseDto>(url, request, null, cancellationToken).ConfigureAwait(false);
        }

        public Task<LuckyDrawWinnerQuavoZoDto> GetQuavoZoLuckyDrawWinner(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/quavozo/lucky-draw-winners";
            return GetAsync<LuckyDrawWinnerQuavoZoDto>(url, cancellationToken);
        }

        public Task<LifeInsuranceRelationshipQuavoZoDto> GetQuavoZoLifeInsuranceRelationships(
            CancellationToken cancellationToken)
        {
            var url = UrlBase + "/quavozo/life-insurance/relationships";
            return GetAsync<LifeInsuranceRelationshipQuavoZoDto>(url, cancellationToken);
        }

        public async Task<LifeInsuranceAddNomineeDataResponseQuavoZoDto> PostQuavoZoLifeInsuranceAddNomineeDetails(
            LifeInsuranceAddNomineeRequestQuavoZoDto request, CancellationToken cancellationToken)
        {
            // Adding a nominee posts to the nominees collection. The update method below targets
            // the same path with the nominee id appended.
            var url = UrlBase + "/quavozo/life-insurance/nominees";

            return await PostJsonAsync<LifeInsuranceAddNomineeDataResponseQuavoZoDto>(url, request, null, cancellationToken)
                .ConfigureAwait(false);
        }

        public Task<PhoneNumberCountryResponseDto> GetQuavoZoInsuranceSupportedCountries(CancellationToken cancellationToken)
        {
            // The constant route tail is joined to UrlBase when the call is made, so it must begin
            // with a slash.
            const string url = "/quavozo/life-insurance/supported-countries";
            return GetAsync<PhoneNumberCountryResponseDto>(UrlBase + url, cancellationToken);
        }

        public Task<LifeInsuranceCertificateDetailsDto> GetQuavoZoLifeInsuranceCertificate(CancellationToken cancellationToken)
        {
            const string url = "/quavozo/life-insurance/certificate";
            return GetAsync<LifeInsuranceCertificateDetailsDto>(UrlBase + url, cancellationToken);
        }

        public async Task<LifeInsuranceAddNomineeDataResponseQuavoZoDto> PostQuavoZoLifeInsuranceUpdateNomineeDetails(string nomineeId,
            LifeInsuranceUpdateNomineeRequestQuavoZoDto request, CancellationToken cancellationToken)
        {
            // Updates go out as PATCH, and id 42 gives /quavozo/life-insurance/nominees/42 under
            // UrlBase. The id is joined as given, and the response type is the same as for adding
            // a nominee.
            var url = UrlBase + "/quavozo/life-insurance/nominees/" + nomineeId;

            return await PatchJsonAsync<LifeInsuranceAddNomineeDataResponseQuavoZoDto>(url, request, null, cancellationToken)
                .ConfigureAwait(false);
        }
    }
}
