/*
 * Expiring card renewal operations: dashboard renewal info, card number validation, and activation
 * with card number and CVV, each returning its own response model.
 */
using BelteZo.Models.Card;
using BelteZo.Models.CardRenewal;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.CardRenewal
{
    public interface IExpiringCardRenewalService
    {
        Task<CardRenewalInfo> GetCardRenewalDashBoardInfoAsync(CancellationToken cancellationToken);
        Task<ActivateCardResponse> ActivateCardAsync(string cardNumber, string cvv, CancellationToken cancellationToken);
        Task<ValidateCardNumberResponse> ValidateCardNumberAsync(string cardNumber, CancellationToken cancellationToken);
    }
}
