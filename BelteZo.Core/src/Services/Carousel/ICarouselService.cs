/*
 * Reads dashboard carousel cards as a read-only collection and sets them from a mutable List; both
 * calls are cancellable.
 */
using BelteZo.Models.Dashboard;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.Carousel
{
    public interface ICarouselService
    {
        Task<IReadOnlyCollection<CarouselCardModel>> GetCarouselCardsAsync(CancellationToken cancellationToken);
        
        Task SetCarouselCardModels(List<CarouselCardModel> CarouselCards, CancellationToken cancellationToken);
    }
}
