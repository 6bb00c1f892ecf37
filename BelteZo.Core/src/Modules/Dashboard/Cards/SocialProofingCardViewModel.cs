using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.Api;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class SocialProofingCardViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;

        public override string NavigationKey => "DashboardCardsSocialProofing";

        public SocialProofing SocialProofing { get; private set; }

        public SocialProofingCardViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService) 
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                var courierDetails = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                // First returns null when no entry is named "MoneyTransfer" (compared
                // case-insensitively), and also for a null SocialProofing list, so SocialProofing
                // is set to null without an error. A null profile also gives null.
                SocialProofing = courierDetails?.SocialProofing.First(x => x.FeatureName.EqualsCI("MoneyTransfer"));
            }
            catch (Exception ee)
            {
                await EventTracker?.ErrorAsync(ee);
            }
            finally
            {
                DecrementBusyCounter();
                // Raised in finally so the view refreshes even when loading failed, showing
                // whatever value SocialProofing holds.
                RaisePropertyChanged(nameof(SocialProofing));
            }
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("send_social_proofing_dashboard");
            // Set before navigating so the money transfer screen opens with the International destination
            // chosen.
            NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.International;
            return NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
        }
    }
}
