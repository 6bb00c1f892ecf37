/*
 * Posts a user's rating and asks whether the rating prompt should be shown, both against the
 * "rating" module. The post names authenticate: true, and the read passes true in the same
 * trailing slot.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.InAppRating;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.InAppRating
{
    public class InAppRatingApi : ApiBase, IInAppRatingApi
    {
        protected internal override string Module => "rating";

        public InAppRatingApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
            : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        public async Task PostRatingAsync(RatingRequestDto request, CancellationToken cancellationToken)
        {
            // The rating is posted to the module root, UrlBase itself, with no sub-path, and no
            // response body is read.
            await PostJsonAsync(UrlBase, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<ShowRatingResponseDto> GetShowRatingAsync(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/showrating";
            // Reads the show-rating decision into ShowRatingResponseDto from the showrating
            // sub-path.
            return await GetAsync<ShowRatingResponseDto>(url, cancellationToken, true).ConfigureAwait(false);
        }
    }
}
