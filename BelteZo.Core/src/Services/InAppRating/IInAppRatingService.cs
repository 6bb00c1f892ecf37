/*
 * Declares posting a rating and asking whether to show a rating prompt; the prompt query returns a
 * nullable response.
 */
using BelteZo.Models.InAppRating;

namespace BelteZo.Core.Services.InAppRating
{
    public interface IInAppRatingService
    {
        Task PostRatingAsync(RatingRequest request, CancellationToken cancellationToken);

        Task<ShowRatingResponse?> GetShowRatingAsync(CancellationToken cancellationToken);
    }
}
