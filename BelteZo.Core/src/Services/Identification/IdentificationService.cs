/*
 * Sends identity-document checks to IIdentificationApi on behalf of the current user. Every method
 * first reads the user id from IUsersRepository, then calls the API with that id alongside the
 * request. Models and DTOs are converted through adapters on the way in and out. The user id is
 * fetched again on each call rather than cached in a field.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Adapters.EmiratesId;
using BelteZo.Api.Api.Identification;
using BelteZo.Api.Dtos.EID;
using BelteZo.Models;
using BelteZo.Models.KYC;
using BelteZo.Repository.Users;

namespace BelteZo.Core.Services.Identification
{
    public class IdentificationService : IIdentificationService
    {
        private readonly IIdentificationApi _identificationApi;
        /// <summary>
        /// Source of the user id that every API call in this class carries.
        /// </summary>
        private readonly IUsersRepository _usersRepository;

        public IdentificationService(IIdentificationApi identificationApi
            , IUsersRepository usersRepository)
        {
            _identificationApi = identificationApi;
            _usersRepository = usersRepository;
        }

        public async Task<ImageQualityResponse> CheckImageQualityAsync(ImageQualityRequest request, CancellationToken cancellationToken)
        {
            // Read before the adapter runs, so if the repository call fails, no request is built
            // or sent.
            var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            var requestDto = new ImageQualityRequestAdapter().Adapt(request);
            var responseDto = await _identificationApi.CheckImageQualityAsync(requestDto, userId, cancellationToken).ConfigureAwait(false);
            return new ImageQualityResponseAdapter().Adapt(responseDto);
        }

        public async Task<FaceMatchResponse> MatchFaceAsync(string frontScanFileName,
            string selfieFileName,
            CancellationToken cancellationToken)
        {
            var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            // Only the two file names and the user id are passed; no image content goes through
            // this method.
            var responseDto = await _identificationApi.MatchFaceAsync(frontScanFileName,
                selfieFileName,
                userId,
                cancellationToken).ConfigureAwait(false);
            return new FaceMatchResponseAdapter().Adapt(responseDto);
        }

        public async Task<ScanEmiratesIdResponse> ExtractDataAsync(string frontScanFileName,
            string backScanFileName,
            IdentificationDocumentType documentType,
            CancellationToken cancellationToken)
        {
            var userId = await _usersRepository.GetUserIdAsync(cancellationToken)
                .ConfigureAwait(false);

            // The front and back scan names and the document type are forwarded. The result is
            // adapted into ScanEmiratesIdResponse whatever documentType is given.
            var responseDto = await _identificationApi.ExtractDataAsync(frontScanFileName,
                backScanFileName,
                userId,
                documentType,
                cancellationToken).ConfigureAwait(false);
            return new ScanEmiratesIdResponseAdapter().Adapt(responseDto);
        }

        public async Task SaveEmiratesIdAsync(SaveEmiratesIdRequest request, CancellationToken cancellationToken)
        {
            var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            var requestDto = new SaveEmiratesIdRequestAdapter().Adapt(request);
            // Nothing is returned, so completion of the task is the only sign of success; an
            // exception from the API call propagates to the caller.
            await _identificationApi.SaveEmiratesIdAsync(requestDto, userId, cancellationToken).ConfigureAwait(false);
        }
    }
}
