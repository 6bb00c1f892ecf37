/*
 * Calls the card renewal routes. A GET fetches the dashboard communication for an expiring card,
 * then two POSTs check a card number and activate a card with its CVV. Each call builds its path
 * under UrlBase, with Module set to card-renewal, and returns the deserialized response.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.Card;
using BelteZo.Api.Dtos.CardRenewal;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;

namespace BelteZo.Api.Api.CardRenewal
{
    public class ExpiringCardRenewalApi : ApiBase, IExpiringCardRenewalApi
    {
        protected internal override string Module => "card-renewal";

        public ExpiringCardRenewalApi(IApiClient apiClient,
            ITokenManager tokenManager,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        public async Task<ExpiringCardRenewalInfoDto> GetCardRenewalDashBoardInfoAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/communication";
            return await GetAsync<ExpiringCardRenewalInfoDto>(url, cancellationToken).ConfigureAwait(false);
        }

        public async Task<ValidateCardNumberResponseDto> ValidateCardNumberAsync(string cardNumber, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/validate-card";
            // An anonymous object carries the number, so the JSON property name comes from the
            // variable name cardNumber, and renaming the parameter changes the request body.
            var requestBody = new { cardNumber };
            return await PostJsonAsync<ValidateCardNumberResponseDto>(url, requestBody, null, cancellationToken).ConfigureAwait(false);
        }

        public async Task<ActivateCardResponseDto> ActivateCardAsync(string cardNumber, string cvv, CancellationToken cancellationToken)
        {
            var url = UrlBase + "/activate-card";
            // The card number and CVV travel in the POST body rather than the URL, under property
            // names taken from the parameters.
            var requestBody = new { cardNumber, cvv };
            return await PostJsonAsync<ActivateCardResponseDto>(url, requestBody, null, cancellationToken).ConfigureAwait(false);
        }
    }
}
