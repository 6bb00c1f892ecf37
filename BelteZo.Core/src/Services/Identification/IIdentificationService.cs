/*
 * Declares asynchronous identity-document calls: an image quality check, data extraction from
 * front and back scans, a face match against a selfie, and saving the result.
 */
using BelteZo.Models;
using BelteZo.Models.KYC;

namespace BelteZo.Core.Services.Identification
{
    public interface IIdentificationService
    {
        Task<ImageQualityResponse> CheckImageQualityAsync(ImageQualityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// ExtractDataAsync and MatchFaceAsync both return nullable responses, so callers must
        /// handle null.
        /// </summary>
        Task<ScanEmiratesIdResponse?> ExtractDataAsync(string frontScanFileName, string backScanFileName, IdentificationDocumentType documentType, CancellationToken cancellationToken);

        Task<FaceMatchResponse?> MatchFaceAsync(string frontScanFileName, string selfieFileName, CancellationToken cancellationToken);

        Task SaveEmiratesIdAsync(SaveEmiratesIdRequest request, CancellationToken cancellationToken);
    }
}
