/*
 * Backs the dashboard card for mobile recharge. On start it reads the cached user profile, shows
 * the user's phone number formatted for display and works out the mobile operator from that
 * number. Each of the three commands logs an analytics event tagged with the account status, then
 * navigates. Only the quick recharge command first looks for a saved beneficiary whose number
 * contains the user's own. When one is found it opens the local recharge screen with that
 * beneficiary preselected; otherwise it opens the general recharge screen. The commands read the
 * phone number and status that StartAsync stores.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;

namespace BelteZo.Core.Modules.Dashboard.Cards;

public class RechargeCardViewModel: ViewModelBase
{
    private readonly IUsersService _usersService;
    private readonly IMobileRechargeService _mobileRechargeService;

    /// <summary>
    /// Emirates ID status from the profile, kept only to tag analytics events; it is null when no
    /// profile is cached.
    /// </summary>
    private string _accountStatus;

    private string _phoneNumber;
    public string PhoneNumber { get => _phoneNumber; private set => Set(ref _phoneNumber, value); }

    private MobileOperators _mobileOperator;
    public MobileOperators MobileOperator { get => _mobileOperator; private set => Set(ref _mobileOperator, value); }

    public override string NavigationKey => "DashboardCardsMobileRecharge";

    public IAsyncCommand QuickRechargeAsyncCommand { get; }
    public IAsyncCommand RechargeNowAsyncCommand { get; }
    public IAsyncCommand ViewAllAsyncCommand { get; }

    public RechargeCardViewModel(IMobileRechargeService mobileRechargeService, ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IUsersService usersService): base(taskManagerFactory, navigationService)
    {
        _usersService = usersService;
        _mobileRechargeService = mobileRechargeService;

        QuickRechargeAsyncCommand = Command.Async(ExecuteQuickRechargeCommandAsync);
        RechargeNowAsyncCommand = Command.Async(ExecuteRechargeNowCommandAsync);
        ViewAllAsyncCommand = Command.Async(ExecuteViewAllCommandAsync);
    }

    protected override async Task StartAsync(CancellationToken cancellationToken)
    {
        UserProfile userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

        // The null-conditional yields null when no profile is cached, so the formatting extension
        // receives null in that case.
        PhoneNumber = (userProfile?.PhoneNumber).FormatUserPhoneNumberForDisplay();
        _accountStatus = userProfile?.EmiratesIdStatus;

        // This must come after the PhoneNumber assignment, because the operator is computed from
        // the display-formatted number.
        MobileOperator = GetMobileOperator();
    }

    private async Task ExecuteQuickRechargeCommandAsync()
    {
        EventTracker?.Log("v2_dashboard_recharge_my_number", new Dictionary<string, string>
        {
            { "Account Status", _accountStatus }
        });

        // A null result covers both no matching beneficiary and an error handled inside the
        // lookup.
        MobileRechargeBeneficiary mobileRechargeBeneficiary = await TaskManager.ExecuteWithCancellationToken(ct => GetMobileRechargeBeneficiaryAsync(ct));

        if (mobileRechargeBeneficiary != null)
        {
            // Earlier recharge navigation parameters are cleared before the beneficiary is added,
            // so the next screen gets only this selection.
            NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);

            NavigationService.AddParameter("SelectedBeneficiary", mobileRechargeBeneficiary);

            await NavigateToAsync("LocalRechargeMain", NavigationLink.Simple);
        }
        else
        {
            await NavigateToAsync("MobileRechargeMain", NavigationLink.Simple);
        }
    }

    private async Task<MobileRechargeBeneficiary> GetMobileRechargeBeneficiaryAsync(CancellationToken cancellationToken)
    {
        MobileRechargeBeneficiary mobileRechargeBeneficiary = null;

        try
        {
            // The increment pairs with the decrement in finally, so the counter drops again
            // whether the lookup succeeds, fails or is cancelled.
            IncrementBusyCounter();

            IReadOnlyList<MobileRechargeBeneficiary> mobileRechargeBeneficiaries = await _mobileRechargeService.GetMobileRechargeBeneficiariesAsync(string.Empty, cancellationToken);

            if (mobileRechargeBeneficiaries.Any() == true)
            {
                foreach (MobileRechargeBeneficiary beneficiary in mobileRechargeBeneficiaries)
                {
                    // A beneficiary matches when its number contains the user's number with every
                    // plus sign removed, so "+123" is searched as "123". The first match in list
                    // order wins.
                    if (beneficiary != null && beneficiary.PhoneNumber.ContainsCI(_phoneNumber.Replace("+", "")))
                    {
                        mobileRechargeBeneficiary = beneficiary;
                        break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors go to the shared handler instead of propagating. The result stays null, so
            // the caller falls back to the general recharge screen.
            await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
        }
        finally
        {
            DecrementBusyCounter();
        }

        return mobileRechargeBeneficiary;
    }

    private Task ExecuteRechargeNowCommandAsync()
    {
        EventTracker?.Log("v2_dashboard_recharge_now", new Dictionary<string, string>
        {
            { "Account Status", _accountStatus }
        });

        return NavigateToAsync("MobileRechargeMain", NavigationLink.Simple);
    }

    private Task ExecuteViewAllCommandAsync()
    {
        EventTracker?.Log("v2_dashboard_recharge_view_all", new Dictionary<string, string>
        {
            { "Account Status", _accountStatus }
        });

        return NavigateToAsync("MobileRechargeMain", NavigationLink.Simple);
    }

    private MobileOperators GetMobileOperator()
    {
        if (string.IsNullOrWhiteSpace(PhoneNumber))
            return MobileOperators.Unknown;

        string phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberShort(PhoneNumber);
        // The operator is read only when the short form has exactly eight characters. Prefixing 5
        // puts the short form's first digit at index 1: "01234567" becomes "501234567", index 1 is
        // '0', and the result is Etisalat.
        if (phoneNumber?.Length == 8)
        {
            phoneNumber = $"5{phoneNumber}";

            switch (phoneNumber[1])
            {
                case '0':
                case '4':
                case '6':
                    return MobileOperators.Etisalat;

                case '2':
                case '5':
                case '8':
                    return MobileOperators.Du;
            }
        }

        // Reached for null, for lengths other than eight, and for leading digits outside the two
        // lists.
        return MobileOperators.Unknown;
    }
}
