/*
 * Handles a tap on a bottom navigation item by stamping the click time, resetting shared
 * navigation parameters, logging a tracking event and then passing the item's deep link to the
 * deep linking service. The state lives in the static Globals and NavigationServiceParameters, so
 * these resets reach whichever screen the link opens next.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Models.Configurations;
using BelteZo.Models.Consts;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Models;

#endregion

namespace BelteZo.Core.Services
{
    public class BottomNavigationService : IBottomNavigationService
    {
        private readonly IDeepLinkingService _deepLinkingService;
        private readonly Base.Utilities.TaskManager _taskManager;
        private readonly IEventTrackingManager _eventTrackingManager;

        public BottomNavigationService(
            IDeepLinkingService deepLinkingService,
            Base.Utilities.ITaskManagerFactory taskManagerFactory,
            IEventTrackingManager eventTrackingManager)
        {
            _deepLinkingService = deepLinkingService;
            // One task manager is taken from the factory when the service is built and is reused
            // for every click this instance handles.
            _taskManager = taskManagerFactory.Get();
            _eventTrackingManager = eventTrackingManager;
        }

        public async Task HandleMainMenuItemClickAsync(MainMenuItem menuItem)
        {
            Globals.MainMenuItemClickTimestamp = DateTime.UtcNow;

            // The top tab selections and the money transfer destination are cleared before
            // navigating, so values left by an earlier visit do not carry into the screen the link
            // opens.
            NavigationServiceParameters.MoneyTransfer.C3ToC3_SelectedTopTab = -1;
            NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = -1;
            NavigationServiceParameters.MobileRecharge.SelectedTopTab = -1;
            NavigationServiceParameters.BillPayments.SelectedTopTab = -1;

            NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.None;

            Dictionary<string, string> parameters = new()
            {
                [EventKey.BottomNavigation.DeepLink] = menuItem.Deeplink,
                [EventKey.BottomNavigation.ProductName] = menuItem.ProductName
            };
            _eventTrackingManager.Log("bottomnav_item_click", parameters);

            DeepLinkFallbackBehaviour fallbackBehaviour = new()
            {
                ShowError = true,
                NavigateTo = "Dashboard"
            };

            // The link runs under the task manager's cancellation token. The fallback asks for an
            // error to be shown and names Dashboard as the target.
            await _taskManager.ExecuteWithCancellationToken((cancellationToken) => _deepLinkingService.HandleDeepLinkAsync(menuItem.Deeplink, cancellationToken, fallbackBehaviour));
        }
    }
}
