/*
 * Declares the asynchronous sign-up contract: registration status by phone number, card
 * verification, identity-document checks and updates, email and subscription updates, and
 * SignupV2Async, which returns a UserProfile.
 */
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.EmiratesId;
using BelteZo.Models.KYC;

namespace BelteZo.Core.Services.SignUp
{
    public interface ISignUpService
    {
        Task<RegistrationStatusResponse?> GetPhoneNumberRegistrationStatusAsync(string phoneNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike the matching IIdentificationService methods, each identity call here also takes
        /// otpCode and phoneNumber strings, placed before the CancellationToken.
        /// </summary>
        Task<ImageQualityResponse> CheckImageQualityAsync(ImageQualityRequest request, string otpCode, string phoneNumber, CancellationToken cancellationToken);

        Task<ScanEmiratesIdResponse?> ExtractDataAsync(string frontScanFileName, string backScanFileName, string otpCode, string phoneNumber, IdentificationDocumentType documentType, CancellationToken cancellationToken);

        Task<FaceMatchResponse?> MatchFaceAsync(string frontScanFileName, string selfieFileName, string otpCode, string phoneNumber, CancellationToken cancellationToken);

        Task SaveEmiratesIdAsync(SaveEmiratesIdRequest request, string otpCode, string phoneNumber, CancellationToken cancellationToken);

        /// <summary>
        /// UpdateEmiratesIdAsync also takes the IdentificationDocumentType, as ExtractDataAsync
        /// does.
        /// </summary>
        Task UpdateEmiratesIdAsync(UpdateEmiratesIdRequest request, string otpCode, string phoneNumber, IdentificationDocumentType documentType, CancellationToken cancellationToken);

        Task UpdateEmailAsync(string email, string otpCode, string phoneNumber, CancellationToken cancellationToken);

        Task SubscribeAsync(string subscriptionId, string otpCode, string phoneNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Takes card number, CVV, phone number, password, OTP code and device token together, and
        /// returns a non-nullable UserProfile.
        /// </summary>
        Task<UserProfile> SignupV2Async(string cardNumber, string cvv, string phoneNumber, string password, string otpCode, string deviceToken, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a non-nullable RegistrationStatusResponse, whereas
        /// GetPhoneNumberRegistrationStatusAsync returns the same type as nullable.
        /// </summary>
        Task<RegistrationStatusResponse> VerifyCardDetailsAsync(string cardNumber, string cvv, CancellationToken cancellationToken);
    }
}
