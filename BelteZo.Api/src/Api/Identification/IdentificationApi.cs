/*
 * Drives identity document checks for a given user: image quality, data extraction from scanned
 * sides, face matching against a selfie, and saving the Emirates ID. Each URL places userId
 * directly after UrlBase, and file names pass through Escape before entering the path. Only
 * CheckImageQualityAsync guards userId; the other methods build the URL with whatever value they
 * receive.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.EID;
using BelteZo.Api.Dtos.UserProfile;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Models.KYC;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.Identification
{
    public class IdentificationApi : ApiBase, IIdentificationApi
    {
        protected internal override string Module => "identification";

        public IdentificationApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
            : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        public async Task<ImageQualityResponseDto> CheckImageQualityAsync(ImageQualityRequestDto request, string userId, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(userId))
            {
                // A null, empty or whitespace userId returns null without sending any request, so
                // callers must handle a null result.
                return null;
            }

            var url = $"{UrlBase}/{userId}/image-quality";
            return await PostJsonAsync<ImageQualityResponseDto>(url, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<ScanEmiratesIdResponseDto> ExtractDataAsync(string frontScanFileName, string backScanFileName, string userId, IdentificationDocumentType documentType, CancellationToken cancellationToken)
        {
            // The enum member name becomes a path segment; for example, EmiratesId is sent as
            // EmiratesId.
            var documentTypeParam = documentType.ToString();
            var url = $"{UrlBase}/{userId}/data-extraction/{documentTypeParam}/{frontScanFileName.Escape()}";
            // Only an Emirates ID sends the back scan, as a query parameter; for other types
            // backScanFileName is ignored.
            if (documentType == IdentificationDocumentType.EmiratesId)
            {
                // backScanFileName is escaped before it is added as the query value, just as the
                // path file names are.
                url = url.AddQueryParameters(("backScanFileName", backScanFileName.Escape()));
            }

            return await GetAsync<ScanEmiratesIdResponseDto>(url, cancellationToken, true).ConfigureAwait(false);
        }

        public async Task<FaceMatchResponseDto> MatchFaceAsync(string frontScanFileName, string selfieFileName, string userId, CancellationToken cancellationToken)
        {
            // Both file names become path segments, with the front scan first and the selfie
            // second.
            var url = $"{UrlBase}/{userId}/face-match/{frontScanFileName.Escape()}/{selfieFileName.Escape()}";
            return await GetAsync<FaceMatchResponseDto>(url, cancellationToken, true).ConfigureAwait(false);
        }

        public async Task SaveEmiratesIdAsync(SaveEmiratesIdRequestDto request, string userId, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/{userId}/save";
            await PostJsonAsync(url, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }
    }
}
