/*
 * Backs a lighter dashboard referral card that loads no data. Its only command opens the referral
 * invite screen without logging an analytics event.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;

namespace BelteZo.Core.Modules.Dashboard.Cards;

public class ReferralProgramLightCardViewModel: ViewModelBase
{
    public override string NavigationKey => "DashboardCardsReferralProgramLight";

    public IAsyncCommand InviteFriendAsyncCommand { get; }

    public ReferralProgramLightCardViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IUsersService usersService): base(taskManagerFactory, navigationService)
    {
        InviteFriendAsyncCommand = Command.Async(ExecuteInviteFriendCommandAsync);
    }

    protected override Task StartAsync(CancellationToken cancellationToken)
    {
        // There is nothing to load, so start returns a task that has already completed.
        return Task.CompletedTask;
    }

    private Task ExecuteInviteFriendCommandAsync()
    {
        // This goes to the same destination as the full referral card's invite command.
        return NavigateToAsync("ReferralProgramInvite", NavigationLink.Simple);
    }
}
