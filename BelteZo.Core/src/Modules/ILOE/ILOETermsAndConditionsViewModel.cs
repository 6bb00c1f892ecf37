/*
 * A terms screen that logs an analytics event each time it starts and, on continue, moves forward
 * to the summary screen.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.ILOE
{
    /// <summary>
    /// Terms step; the user can always continue to the summary.
    /// </summary>
    public class ILOETermsAndConditionsViewModel : ViewModelBase
    {
        public override string NavigationKey => NavigationKeys.ILOE.ILOETermsAndConditions;

        protected override string GetTitle() => LocalizationHelpers.GetString("TermsAndConditions_Title");

        public ILOETermsAndConditionsViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            // Set once in the constructor; no code in this class clears it, so there is no
            // acceptance check here.
            CanContinue = true;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // The summary screen disables paying when no premium option is stored, so the premium
            // selection step must run before this one.
            await NavigateToAsync(NavigationKeys.ILOE.ILOESummary, NavigationLink.Simple);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            EventTracker?.Log(EventNames.ILOE.unemployment_ins_tnc_screen_open);
        }
    }
}
