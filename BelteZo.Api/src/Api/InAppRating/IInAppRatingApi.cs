/*
 * Declares in-app rating calls: posting a rating and asking whether rating should be shown.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.InAppRating;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.InAppRating
{
    public interface IInAppRatingApi
    {
        Task PostRatingAsync(
            RatingRequestDto request,
            CancellationToken cancellationToken);

        /// <summary>
        /// The answer comes back wrapped in ShowRatingResponseDto rather than as a bare bool.
        /// </summary>
        Task<ShowRatingResponseDto> GetShowRatingAsync(CancellationToken cancellationToken);
    }
}
