/*
 * Stores the dashboard carousel card list in secure storage under one fixed key and reads it back
 * from there.
 */
using BelteZo.Base.Services.Essentials;
using BelteZo.Models.Dashboard;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.Carousel
{
    public class CarouselService : ICarouselService
    {
        private readonly ISecureStorage _secureStorage;

        public CarouselService(ISecureStorage secureStorage)
        {
            _secureStorage = secureStorage;
        }

        public async Task<IReadOnlyCollection<CarouselCardModel>> GetCarouselCardsAsync(CancellationToken cancellationToken)
        {
            // Reads the list that SetCarouselCardModels stored under the same key and returns it
            // through the read-only interface.
            return await _secureStorage?.GetAsync<List<CarouselCardModel>>("CarouselCardSections");
        }

        public async Task SetCarouselCardModels(List<CarouselCardModel> CarouselCards, CancellationToken cancellationToken)
        {
            // The key must match the one GetCarouselCardsAsync reads, or the stored cards are
            // never found.
            await _secureStorage.SetAsync("CarouselCardSections", CarouselCards).ConfigureAwait(false);
        }
    }
}
