/*
 * Declares user account operations, mostly keyed by a userId string: profile lookup by phone
 * number, updates to email, phone, Emirates ID, password and device token, card balance, block and
 * unblock, transactions, PIN retrieval, referral code and token revocation. No member takes a
 * headers dictionary, unlike the sign-up and login contracts.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.Card;
using BelteZo.Api.Dtos.EID;
using BelteZo.Api.Dtos.UserProfile;
using BelteZo.Models.KYC;

namespace BelteZo.Api.Api.Users
{
    public interface IUsersApi
    {
        Task<UserProfileDto> GetUserProfileByPhoneNumberAsync(
            string phoneNumber,
            CancellationToken cancellationToken);

        Task UpdateEmailAsync(
            string userId,
            string email,
            CancellationToken cancellationToken);

        Task UpdatePhoneNumberAsync(
            string userId,
            string phoneNumber,
            CancellationToken cancellationToken);

        Task UpdateEmiratesIdAsync(
            UpdateEmiratesIdRequestDto request,
            IdentificationDocumentType documentType,
            CancellationToken cancellationToken);

        Task UpdatePasswordAsync(
            string userId,
            string newPassword,
            CancellationToken cancellationToken);

        /// <summary>
        /// Returns a string, not a bool, for the password check.
        /// </summary>
        Task<string> VerifyRegisteredPasswordAsync(
            string userId,
            string password,
            CancellationToken cancellationToken);

        Task UpdateDeviceTokenAsync(string userId, string deviceToken, CancellationToken cancellationToken);

        Task<RegistrationStatusResponseDto> GetPhoneNumberRegistrationStatusAsync(
            string phoneNumber,
            CancellationToken cancellationToken);

        Task<CardBalanceDetailsDto> GetCardBalanceDetailsAsync(string userId, CancellationToken cancellationToken);

        Task PromptAtmCardAsync(string userId, CancellationToken cancellationToken);

        Task<string> GenerateReferralCodeAsync(
            string userId,
            CancellationToken cancellationToken);

        Task BlockCardAsync(string userId, CancellationToken cancellationToken);

        Task UnblockCardAsync(string userId, CancellationToken cancellationToken);

        /// <summary>
        /// page is an int used to page through transactions. The contract sets neither its starting
        /// value nor a page size.
        /// </summary>
        Task<IReadOnlyList<CardTransactionDto>> GetCardTransactionsAsync(string userId, int page, CancellationToken cancellationToken);

        /// <summary>
        /// Takes the card number, CVV and PIN together with the user id and returns a string.
        /// </summary>
        Task<string> VerifyCardDetailsAsync(string userId,
            string cardNumber,
            string cvv,
            string pin,
            CancellationToken cancellationToken);

        /// <summary>
        /// Needs the card number and CVV but, unlike VerifyCardDetailsAsync, no PIN. The result
        /// comes back as a CardPinDto.
        /// </summary>
        Task<CardPinDto> GetCardPinAsync(
            string userId,
            string cardNumber,
            string cvv,
            CancellationToken cancellationToken);

        /// <summary>
        /// Takes no token argument, unlike RevokeAccessTokenAsync in the login contract.
        /// </summary>
        Task RevokeTokenAsync(CancellationToken cancellationToken);

        Task UpdateUserDeviceInformationAsync(UpdateUserDeviceRequestDto requestDto, CancellationToken cancellationToken);
    }
}
