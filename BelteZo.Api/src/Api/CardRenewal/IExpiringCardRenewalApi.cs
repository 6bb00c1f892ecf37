/*
 * Declares the calls for renewing an expiring card: fetching dashboard info, validating a card
 * number, and activating a card with its number and CVV.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Card;
using BelteZo.Api.Dtos.CardRenewal;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.CardRenewal
{
    public interface IExpiringCardRenewalApi
    {
        Task<ExpiringCardRenewalInfoDto> GetCardRenewalDashBoardInfoAsync(CancellationToken cancellationToken);

        Task<ValidateCardNumberResponseDto> ValidateCardNumberAsync(string cardNumber, CancellationToken cancellationToken);

        Task<ActivateCardResponseDto> ActivateCardAsync(string cardNumber, string cvv, CancellationToken cancellationToken);
    }
}
