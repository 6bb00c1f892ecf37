/*
 * Declares the sign-up steps: phone registration status, image quality check, document data
 * extraction, face match, saving or updating the Emirates ID, setting an email, subscribing,
 * creating the account and verifying card details. Most members take a headers dictionary that
 * goes with the call. GetPhoneNumberRegistrationStatusAsync and VerifyCardDetailsAsync do not.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.EID;
using BelteZo.Models.KYC;

namespace BelteZo.Api.Api.SignUp
{
    public interface ISignUpApi
    {
        Task<RegistrationStatusResponseDto> GetPhoneNumberRegistrationStatusAsync(
            string phoneNumber,
            CancellationToken cancellationToken);

        Task<ImageQualityResponseDto> CheckImageQualityAsync(ImageQualityRequestDto request, string userId, Dictionary<string, string> headers, CancellationToken cancellationToken);

        /// <summary>
        /// Scans are identified by file name strings, not by image bytes. documentType says which
        /// kind of identification document they belong to.
        /// </summary>
        Task<ScanEmiratesIdResponseDto> ExtractDataAsync(
            string frontScanFileName,
            string backScanFileName,
            string userId,
            IdentificationDocumentType documentType,
            Dictionary<string, string> headers,
            CancellationToken cancellationToken);

        /// <summary>
        /// Pairs the front scan file name with a selfie file name for the same userId.
        /// </summary>
        Task<FaceMatchResponseDto> MatchFaceAsync(
            string frontScanFileName,
            string selfieFileName,
            string userId,
            Dictionary<string, string> headers,
            CancellationToken cancellationToken);

        Task SaveEmiratesIdAsync(SaveEmiratesIdRequestDto request, string userId, Dictionary<string, string> headers, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike SaveEmiratesIdAsync, this takes no separate userId.
        /// </summary>
        Task UpdateEmiratesIdAsync(
            UpdateEmiratesIdRequestDto request,
            IdentificationDocumentType documentType,
            Dictionary<string, string> headers,
            CancellationToken cancellationToken);

        Task UpdateEmailAsync(
            string userId,
            string email,
            Dictionary<string, string> headers,
            CancellationToken cancellationToken);

        Task SubscribeAsync(
            string userId,
            string subscriptionId,
            Dictionary<string, string> headers,
            CancellationToken cancellationToken);

        /// <summary>
        /// Takes the card number, CVV, phone number, password and device token in one call and
        /// returns a UserProfileDto.
        /// </summary>
        Task<UserProfileDto> SignupV2Async(
            string cardNumber,
            string cvv,
            string phoneNumber,
            string password,
            string deviceToken,
            Dictionary<string, string> headers,
            CancellationToken cancellationToken);

        Task<RegistrationStatusResponseDto> VerifyCardDetailsAsync(string cardNumber, string cvv, CancellationToken cancellationToken);
    }
}
