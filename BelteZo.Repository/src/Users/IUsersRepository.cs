/*
 * Contract for the stored user's data with no user key. The id, profile and phone number calls
 * take a cancellation token, while the card balance read and update calls do not.
 */
using BelteZo.Models.Api;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Repository.Users
{
    public interface IUsersRepository
    {
        Task<string> GetUserIdAsync(CancellationToken cancellationToken);

        Task<UserProfile> GetUserProfileAsync(CancellationToken cancellationToken);

        Task SetUserProfileAsync(UserProfile userProfile, CancellationToken cancellationToken);

        Task DeleteUserProfileAsync(CancellationToken cancellationToken);

        Task<string> GetUserPhoneNumberAsync(CancellationToken cancellationToken);

        Task<CardBalanceDetails> GetCardBalanceAsync();

        Task UpdateCardBalanceAsync(CardBalanceDetails cardBalance);
    }
}
