/*
 * Holds the quick-action items passed in through the "QuickAction" navigation parameter and
 * exposes a command that handles a selected item. Handling an item means logging a tracking event
 * and then opening the item's deep link through the deep-linking service. While the link is
 * handled, IsBusyDeepLink holds that link and the busy counter is raised. Both are reset in a
 * finally block, so the cell indicator clears even when handling throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Core.Services.MiddleNav;
using BelteZo.Core.Services.Users;
using BelteZo.Models.Consts;
using BelteZo.Models.DashboardMiddleNav;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Models.QuickActions;
using Xamarin.Essentials;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class QuickActionsCardViewModel : ViewModelBase
    {
        readonly IQuickActionsService _quickActionsService;
        readonly IDeepLinkingService _deepLinkingService;
        readonly IUsersService _usersService;
        List<QuickActionItem> _quickActions;
        /// <summary>
        /// Only replaced as a whole list, and the Set call raises the change notification for bound
        /// views.
        /// </summary>
        public List<QuickActionItem> QuickActions
        {
            get => _quickActions;
            private set => Set(ref _quickActions, value);
        }
        public IAsyncCommand<QuickActionItem> SelectQuickActionAsyncCommand { get; }
        /// <summary>
        /// Holds the exact Deeplink string of the item being handled, so a cell can compare it with
        /// its own link; null means no cell is busy.
        /// </summary>
        public string IsBusyDeepLink { get; private set; } // This is here to show activity indicator on a cell while link is open from deeplink

        public override string NavigationKey => "DashboardCardsQuickActions";

        public QuickActionsCardViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDeepLinkingService deepLinkingService,
            IUsersService usersService,
            IQuickActionsService quickActionsService) : base(taskManagerFactory, navigationService)
        {
            _deepLinkingService = deepLinkingService;
            _quickActionsService = quickActionsService;
            _usersService = usersService;
            SelectQuickActionAsyncCommand = Command<QuickActionItem>.Async(ExecuteSelectQuickActionCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Cleared on each start, so a cell marked during an earlier run does not keep its
            // indicator.
            IsBusyDeepLink = null;
            // If the parameter is missing or its list is null, QuickActions keeps whatever value
            // it already had.
            QuickActionResponse quickActionResponse = NavigationService.GetParameter<QuickActionResponse>("QuickAction");
            if (quickActionResponse?.QuickActions != null)
            {
                // The list is copied, so later changes to the response's list do not reach the
                // bound property.
                QuickActions = new List<QuickActionItem>(quickActionResponse?.QuickActions);
            }
        }

        async Task ExecuteSelectQuickActionCommandAsync(QuickActionItem quickActionItem)
        {
            // Tracking parameters come from the item's description and tag, plus the global
            // marketing platform name.
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                ["entity_name"] = quickActionItem.Description,
                ["tag_name"] = quickActionItem.Tag,
                ["MarketingPlatformName"] = Globals.MarketingPlatformName
            };
            EventTracker?.Log("middlenav_item_click", parameters);

            // Only the "/mobilerecharge" link reads the cached user profile, and the extra session
            // event is logged only when EqualsCI matches the nationality to "IND".
            if (quickActionItem?.Deeplink == "/mobilerecharge")
            {
                var userProfile = await _usersService?.GetUserProfileFromCacheAsync(CancellationToken.None);
                if (userProfile != null && userProfile.Nationality.EqualsCI("IND"))
                {
                    EventTracker?.Log("uxcam_record_mr_ind_session", null);
                }
            }
            // A null, empty or whitespace link skips handling entirely, so nothing is marked busy.
            if (!string.IsNullOrWhiteSpace(quickActionItem?.Deeplink))
            {
                IsBusyDeepLink = quickActionItem.Deeplink;
                try
                {
                    IncrementBusyCounter();
                    await _deepLinkingService?.HandleDeepLinkAsync(quickActionItem?.Deeplink, CancellationToken.None,
                        new DeepLinkFallbackBehaviour() { ShowError = true, NavigateTo = string.Empty });
                }
                catch (Exception ex)
                {
                    // Exceptions go to ErrorHandler instead of propagating, so the command task
                    // completes normally.
                    await ErrorHandler.HandleErrorAsync(ex, CancellationToken.None);
                }
                finally
                {
                    // Balances the increment above whether the deep link succeeded or threw.
                    DecrementBusyCounter();
                    IsBusyDeepLink = null;
                }
            }
        }

    }
}
