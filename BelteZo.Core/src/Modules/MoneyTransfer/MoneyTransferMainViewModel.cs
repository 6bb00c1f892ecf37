/*
 * Backs the main money transfer screen. It logs an open event and, when free transfer expiry is
 * enabled, decides from the cached user profile whether to show the tab layout. Back navigation is
 * turned into a no-op. The video help command passes this screen's navigation key to a shared
 * helper.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferMainViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;

        public override string NavigationKey => "MoneyTransferMain";

        public IAsyncCommand<string> NavigateToVideoHelpPageAsyncCommand { get; }
        /// <summary>
        /// Auto-property without notification of its own, which is why StartAsync raises the change
        /// by hand after setting it.
        /// </summary>
        public bool ShowTabLayout { get; set; }

        public MoneyTransferMainViewModel(ITaskManagerFactory taskManagerFactory, 
            INavigationService navigationService, 
            IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            NavigateToVideoHelpPageAsyncCommand = Command<string>.Async(ExecuteNavigateToVideoHelpPageCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // Logged before the base StartAsync runs, so the event is recorded even if base
            // startup fails.
            EventTracker?.Log("v2_transfer_screen_open");
            await base.StartAsync(cancellationToken);
            // When the flag is off, ShowTabLayout keeps its default of false and no profile is
            // read.
            if (Globals.MoneyTransfer.IsFreeTransferExpiryEnabled)
            {
                UserProfile userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                // The tabs appear only for users with at least one past money transfer. For
                // example, a count of 0 gives false and a count of 3 gives true.
                ShowTabLayout = userProfile.MoneyTransferTransactionsCount > 0;
                RaisePropertyChanged(nameof(ShowTabLayout));
            }
        }
        protected override string GetTitle() => LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title");

        /// <summary>
        /// Overridden to return a completed task, so the back command does nothing on this screen.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync() => Task.CompletedTask;

        private async Task ExecuteNavigateToVideoHelpPageCommandAsync(string identifier)
        {
            // Passes NavigationKey so the shared helper knows which screen the help request came
            // from.
            await MoneyTransferHelpers.ExecuteNavigateToVideoHelpPageCommandAsync(identifier, NavigationKey);
        }
    }
}
