/*
 * Reads and writes the signed-in user's data in secure storage under the keys "UserId",
 * "Username", "UserProfile" and "CardBalance", with no in-memory copy. SetUserProfileAsync fills
 * the first three from one profile, and DeleteUserProfileAsync clears only UserId and UserProfile.
 * The cancellation tokens the methods accept are not passed to the storage calls.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Core.Helpers;
using BelteZo.Models.Api;

namespace BelteZo.Repository.Users
{
    public class UsersRepository : IUsersRepository
    {
        #region Fields

        private readonly ISecureStorage _secureStorage;
        private readonly IJsonSerializer _jsonSerializer;

        #endregion

        #region Constructors

        public UsersRepository(ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
        {
            _secureStorage = secureStorage;
            _jsonSerializer = jsonSerializer;
        }

        #endregion Constructors

        #region Methods

        public async Task<string> GetUserIdAsync(CancellationToken cancellationToken)
        {
            return await _secureStorage.GetAsync(key: "UserId").ConfigureAwait(false);
        }

        public async Task<UserProfile> GetUserProfileAsync(CancellationToken cancellationToken)
        {
            return await _secureStorage.GetAsync<UserProfile>(key: "UserProfile").ConfigureAwait(false);
        }

        public async Task SetUserProfileAsync(UserProfile userProfile, CancellationToken cancellationToken)
        {
            // A null profile returns early and leaves every stored value as it was.
            if (userProfile == null)
            {
                return;
            }

            // The phone number is formatted by FormatUaePhoneNumberShort before it is saved as
            // Username, which is what GetUserPhoneNumberAsync later returns.
            var phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberShort(phoneNumber: userProfile.PhoneNumber);

            // CacheService reads this same UserId to decide whether cached data belongs to the
            // current user, so a new id resets that cache on its next check. The three writes run
            // in sequence, and a failure in a later one leaves the earlier ones stored.
            await _secureStorage.SetAsync(key: "UserId", value: userProfile.Id).ConfigureAwait(false);
            await _secureStorage.SetAsync(key: "Username", value: phoneNumber).ConfigureAwait(false);
            await _secureStorage.SetAsync(key: "UserProfile", value: userProfile).ConfigureAwait(false);
        }

        public async Task DeleteUserProfileAsync(CancellationToken cancellationToken)
        {
            // Both removals run concurrently. Username and CardBalance are left in storage.
            await Task.WhenAll(tasks: new[]
            {
                _secureStorage.RemoveAsync(key: "UserId"),
                _secureStorage.RemoveAsync(key: "UserProfile"),
            }).ConfigureAwait(false);
        }

        public async Task<string> GetUserPhoneNumberAsync(CancellationToken cancellationToken)
        {
            return await _secureStorage.GetAsync(key: "Username").ConfigureAwait(false);
        }

        public async Task<CardBalanceDetails> GetCardBalanceAsync()
        {
            return await _secureStorage.GetAsync<CardBalanceDetails>(key: "CardBalance").ConfigureAwait(false);
        }

        public async Task UpdateCardBalanceAsync(CardBalanceDetails cardBalance)
        {
            await _secureStorage.SetAsync(key: "CardBalance", value: cardBalance).ConfigureAwait(false);
        }

        #endregion
    }
}
