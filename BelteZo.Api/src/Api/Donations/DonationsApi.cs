/*
 * Wraps the donations endpoints: the campaign list, the preset amounts and posting a donation,
 * each built on UrlBase with Module "donations". The POST names its flag authenticate: true, and
 * the GETs pass true in the same trailing slot. The GETs return the base-class Task directly,
 * while the post awaits it. A donation post returns a PaymentResponseDto, the same type the ILOE
 * renewal and pay-now calls return.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.Donations;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using System;
using System.Collections.Generic;

using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.Donations
{
    public class DonationsApi : ApiBase, IDonationsApi
    {
        protected internal override string Module => "donations";

        public DonationsApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
            : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        public Task<IReadOnlyList<DonationDto>> GetDonationCampaignsAsync(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/campaigns";
            return GetAsync<IReadOnlyList<DonationDto>>(url, cancellationToken, true);
        }

        public async Task<PaymentResponseDto> PostDonationAsync(DonationRequestDto request, CancellationToken cancellationToken)
        {
            // The donation is posted to the module root itself with no sub-path, unlike the
            // campaigns and amounts reads.
            var url = $"{UrlBase}";
            return await PostJsonAsync<PaymentResponseDto>(url, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public Task<DonationAmountsDto> GetDonationAmounts(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/amounts";
            return GetAsync<DonationAmountsDto>(url, cancellationToken, true);
        }
    }
}
