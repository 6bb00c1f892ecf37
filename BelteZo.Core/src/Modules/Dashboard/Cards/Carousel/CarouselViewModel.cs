/*
 * Loads the dashboard carousel when the view model starts. After the base start, it reads the
 * auto-slider flag from remote configuration, using a key built by GetKey. It then fetches the
 * cards from the carousel service and wraps each one in a CarouselCardViewModel. Every start
 * replaces CarouselCards with a new list. Change notification is raised only when at least one
 * card was returned.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Carousel;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

using static BelteZo.Base.Services.Helpers.FirebaseRemoteConfiguration;
using BelteZo.Base.Services.Essentials;

namespace BelteZo.Core.Modules.Dashboard.Cards.Carousel
{
    public class CarouselViewModel : ViewModelBase
    {
        private readonly ICarouselService _carouselService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        public IList<CarouselCardViewModel> CarouselCards { get; private set; }
        public bool IsAutoSliderEnabled { get; private set; }

        public CarouselViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            ICarouselService carouselService,
            IRemoteConfigurationService remoteConfigurationService)
            : base(taskManagerFactory, navigationService)
        {
            _carouselService = carouselService;
            _remoteConfigurationService = remoteConfigurationService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var autoSliderEnabledKey = GetKey("enable_carousel_auto_slider");
            // IsAutoSliderEnabled raises no change notification of its own, so a view sees the
            // value only if it reads the property after this assignment.
            IsAutoSliderEnabled = await _remoteConfigurationService?.GetBooleanAsync(autoSliderEnabledKey);

            var cards = await _carouselService.GetCarouselCardsAsync(cancellationToken);

            // With a null or empty result the list stays empty and no notification fires, so a
            // bound view is not told about the new empty list.
            CarouselCards = new List<CarouselCardViewModel>();

            if (cards != null && cards.Any())
            {
                foreach (var card in cards)
                {
                    CarouselCards.Add(new CarouselCardViewModel(card.Id, card.MediaUrl, card.ActionUrl, card.CampaignId));
                }

                RaisePropertyChanged(nameof(CarouselCards));
            }
        }

        public override string NavigationKey => "DashboardCardCarousel";
    }
}
