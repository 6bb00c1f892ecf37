/*
 * Declares the asynchronous user account contract: profile lookup by phone number and through a
 * cache, email, phone, identity and password updates, eligibility and password checks, device
 * token and device info updates, card balance, transactions, PIN, blocking and unblocking,
 * referral code generation, token revocation and role configuration.
 */
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Card;
using BelteZo.Models.EmiratesId;
using BelteZo.Models.KYC;
using BelteZo.Models.User;

namespace BelteZo.Core.Services.Users
{
    public interface IUsersService
    {
        Task<UserProfile?> GetUserProfileByPhoneNumberAsync(string phoneNumber, CancellationToken cancellationToken);
        Task<string> GetUserPhoneNumberAsync(CancellationToken cancellationToken);

        Task UpdateEmailAsync(string email, CancellationToken cancellationToken);
        Task UpdatePhoneNumberAsync(string phoneNumber, CancellationToken cancellationToken);
        Task UpdateEmiratesIdAsync(UpdateEmiratesIdRequest request, IdentificationDocumentType documentType, CancellationToken cancellationToken);

        Task UpdatePasswordAsync(string newPassword, CancellationToken cancellationToken);

        Task<bool> IsUserEligibleForMoneyTransferAsync(CancellationToken cancellationToken);

        Task<string> VerifyRegisteredPasswordAsync(string password, CancellationToken cancellationToken);

        /// <summary>
        /// GetUserProfileFromCacheAsync and SaveUserProfileToCacheAsync form a read and write pair
        /// over UserProfile. The read returns a non-nullable profile, unlike
        /// GetUserProfileByPhoneNumberAsync.
        /// </summary>
        Task<UserProfile> GetUserProfileFromCacheAsync(CancellationToken cancellationToken);

        Task SaveUserProfileToCacheAsync(UserProfile userProfile, CancellationToken cancellationToken);

        Task UpdateDeviceTokenAsync(string deviceToken, CancellationToken cancellationToken);

        Task<RegistrationStatusResponse?> GetPhoneNumberRegistrationStatusAsync(string phoneNumber, CancellationToken cancellationToken);

        /// <summary>
        /// forceRefresh is the first parameter here and in GetLatestCardTransactionsAsync.
        /// </summary>
        Task<CardBalanceDetails> GetCardBalanceDetailsAsync(bool forceRefresh, CancellationToken cancellationToken);

        Task PromptAtmCardAsync(CancellationToken cancellationToken);

        Task<string> GenerateReferralCodeAsync(CancellationToken cancellationToken);

        Task BlockCardAsync(CancellationToken cancellationToken);

        Task UnblockCardAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Transactions are paged by an int page number. Both transaction methods return nullable
        /// lists, so callers must check for null as well as for an empty list.
        /// </summary>
        Task<IReadOnlyList<CardTransaction>?> GetCardTransactionsAsync(int page, CancellationToken cancellationToken);

        Task<IReadOnlyList<CardTransaction>?> GetLatestCardTransactionsAsync(bool forceRefresh, CancellationToken cancellationToken);

        /// <summary>
        /// Takes a PIN as well as card number and CVV, and returns a string. GetCardPinAsync takes
        /// only number and CVV and returns a CardPin.
        /// </summary>
        Task<string> VerifyCardDetailsAsync(string cardNumber, string cvv, string pin, CancellationToken cancellationToken);

        Task<CardPin> GetCardPinAsync(string cardNumber, string cvv, CancellationToken cancellationToken);

        Task RevokeTokenAsync(CancellationToken cancellationToken);

        Task UpdateUserDeviceInfoAsync(UpdateUserDeviceInfoRequest request, CancellationToken cancellationToken);

        Task UpdateUserRoleConfigurationAsync(string userRole, CancellationToken cancellationToken);
    }
}
