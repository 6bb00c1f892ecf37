/*
 * Declares the identity document steps: checking image quality, extracting data from front and
 * back scans, matching a face against the front scan, and saving Emirates ID details. Each call
 * carries userId separately from its other arguments.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.EID;
using BelteZo.Models.KYC;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.Identification
{
    public interface IIdentificationApi
    {
        Task<ImageQualityResponseDto> CheckImageQualityAsync(
            ImageQualityRequestDto request,
            string userId,
            CancellationToken cancellationToken);

        /// <summary>
        /// Scans are referenced by file name rather than content, and documentType tells the call
        /// which IdentificationDocumentType is being read.
        /// </summary>
        Task<ScanEmiratesIdResponseDto> ExtractDataAsync(
            string frontScanFileName,
            string backScanFileName,
            string userId,
            IdentificationDocumentType documentType,
            CancellationToken cancellationToken);

        /// <summary>
        /// Compares the selfie with the front scan, both given as file names.
        /// </summary>
        Task<FaceMatchResponseDto> MatchFaceAsync(
            string frontScanFileName,
            string selfieFileName,
            string userId,
            CancellationToken cancellationToken);

        Task SaveEmiratesIdAsync(SaveEmiratesIdRequestDto request, string userId, CancellationToken cancellationToken);
    }
}
