/*
 * Posts a user's app rating and asks whether to show the rating prompt, each by adapting between
 * models and DTOs around one IInAppRatingApi call. No state is kept beyond the API reference.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Adapters.InAppRating;
using BelteZo.Api.Api.InAppRating;
using BelteZo.Api.Dtos.InAppRating;
using BelteZo.Models.InAppRating;

namespace BelteZo.Core.Services.InAppRating
{
    public class InAppRatingService : IInAppRatingService
    {
        private readonly IInAppRatingApi _inAppRatingApi;

        public InAppRatingService(IInAppRatingApi inAppRatingApi)
        {
            _inAppRatingApi = inAppRatingApi;
        }

        public async Task PostRatingAsync(RatingRequest request, CancellationToken cancellationToken)
        {
            var requestDto = new RatingRequestAdapter().Adapt(request);
            await _inAppRatingApi.PostRatingAsync(requestDto, cancellationToken);
        }

        public async Task<ShowRatingResponse> GetShowRatingAsync(CancellationToken cancellationToken)
        {
            var responseDto = await _inAppRatingApi.GetShowRatingAsync(cancellationToken);
            // The DTO goes to the adapter without a null check here, so the handling of a missing
            // response rests with ShowRatingResponseAdapter.
            return new ShowRatingResponseAdapter().Adapt(responseDto);
        }
    }
}
