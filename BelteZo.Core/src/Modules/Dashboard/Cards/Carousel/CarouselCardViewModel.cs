/*
 * Holds the fixed data for one dashboard carousel card and a select command. Selecting a card with
 * a non-blank action URL sets IsBusy and raises its change. It then resolves the deep-linking
 * service from the global container and handles the URL as a deep link. Last, it logs a click
 * event with the card and campaign ids. Exceptions are passed to the error handler, and the
 * finally block clears IsBusy. A blank or null action URL makes the command do nothing.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Commands;
using BelteZo.Base.Monitoring;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Services.DeepLinking;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace BelteZo.Core.Modules.Dashboard.Cards.Carousel
{
    public class CarouselCardViewModel : CellViewModelBase
    {
        public readonly string Id;
        public readonly string MediaUrl;
        public readonly string ActionUrl;
        public readonly string CampaignId;
        public readonly IAsyncCommand SelectAsyncCommand;

        public bool IsBusy { get; private set; }

        public CarouselCardViewModel(string id, string mediaUrl, string actionUrl, string campaignId)
        {
            Id = id;
            MediaUrl = mediaUrl;
            ActionUrl = actionUrl;
            CampaignId = campaignId;
            SelectAsyncCommand = Command.Async(ExecuteSelectCommandAsync);
        }

        private async Task ExecuteSelectCommandAsync()
        {
            if (!string.IsNullOrWhiteSpace(ActionUrl))
            {
                try
                {
                    IsBusy = true;
                    RaisePropertyChanged(nameof(IsBusy));
                    var deepLinkingService = Container.Current.Resolve<IDeepLinkingService>();
                    await deepLinkingService?.HandleDeepLinkAsync(ActionUrl, CancellationToken.None);
                    // The click event is built and logged only after the deep link has been
                    // handled without throwing, so a failing link records no click.
                    var eventProperties = new Dictionary<string, string>
                    {
                        {"CarouselCardId", Id},
                        {nameof(CampaignId), CampaignId}
                    };
                    MonitoringHelpers.LogEvent("dashboard_carousel_banner_click", eventProperties);
                }
                catch (Exception exception)
                {
                    await ErrorHandler.HandleErrorAsync(exception, CancellationToken.None);
                }
                finally
                {
                    IsBusy = false;
                    RaisePropertyChanged(nameof(IsBusy));
                }
            }
        }
    }
}
