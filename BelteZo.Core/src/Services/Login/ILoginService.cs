/*
 * Declares asynchronous account-recovery and session calls: forgot-password and app-unblock
 * verification, password updates, logout, and videos for the create-password flow.
 */
using BelteZo.Models;
using BelteZo.Models.AppUnblock;

namespace BelteZo.Core.Services.Login
{
    public interface ILoginService
    {
        Task<string> VerifyPhoneNumberForForgotPasswordAsync(string phoneNumber, CancellationToken cancellationToken);

        Task UpdatePasswordAsync(string password, CancellationToken cancellationToken);

        /// <summary>
        /// LogoutAsync takes a LogoutReasons value and is the only member here without a
        /// CancellationToken.
        /// </summary>
        Task LogoutAsync(LogoutReasons logoutReason);

        /// <summary>
        /// isPinConfirmationRequired defaults to true here and in VerifyForgotPasswordDetailsAsync.
        /// It comes after the CancellationToken, so callers pass it after the token or by name.
        /// </summary>
        Task<string> VerifyAppUnblockDetailsAsync(VerifyAutoUnblockDetailsRequest request, CancellationToken cancellationToken, bool isPinConfirmationRequired = true);

        Task<string> VerifyForgotPasswordDetailsAsync(VerifyForgotPasswordDetailsRequest request, CancellationToken cancellationToken, bool isPinConfirmationRequired = true);

        Task<VerifyPhoneNumberAutoUnblockResponse?> VerifyPhoneNumberForAppUnblockAsync(string phoneNumber, CancellationToken cancellationToken);

        Task UpdatePasswordForAppUnblockAsync(string userId, string password, CancellationToken cancellationToken);

        Task<IReadOnlyList<VideoDetails>> GetVideosForCreatePasswordFlowAsync(CancellationToken cancellationToken);
    }
}
