/*
 * Backs the dashboard referral card. On start it copies the referral program from the cached user
 * profile into a bindable property. Its single command logs an analytics event and opens the
 * referral invite screen.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Models.Api;

namespace BelteZo.Core.Modules.Dashboard.Cards;

public class ReferralProgramCardViewModel: ViewModelBase
{
    private readonly IUsersService _usersService;

    private Models.Api.ReferralProgram _referralProgram;
    public Models.Api.ReferralProgram ReferralProgram { get => _referralProgram; private set => Set(ref _referralProgram, value); }

    public override string NavigationKey => "DashboardCardsReferralProgram";

    public IAsyncCommand InviteFriendAsyncCommand { get; }

    public ReferralProgramCardViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IUsersService usersService): base(taskManagerFactory, navigationService)
    {
        _usersService = usersService;

        InviteFriendAsyncCommand = Command.Async(ExecuteInviteFriendCommandAsync);
    }

    protected override async Task StartAsync(CancellationToken cancellationToken)
    {
        UserProfile userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

        // This stays null when no profile is cached, so the bound view receives null.
        ReferralProgram = userProfile?.ReferralProgram;
    }

    private Task ExecuteInviteFriendCommandAsync()
    {
        // The event is logged with no extra properties, unlike the recharge card's events, which
        // carry the account status.
        EventTracker?.Log("dashboard_referral", null);

        return NavigateToAsync("ReferralProgramInvite", NavigationLink.Simple);
    }
}
