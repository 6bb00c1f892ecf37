/*
 * Screen view model for users without the payslips subscription; it holds no state or commands and
 * only provides the "PayslipsNotSubscribed" key used to navigate to it.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;

namespace BelteZo.Core.Modules.HR.Payslips
{
    public class PayslipsNotSubscribedViewModel : ViewModelBase
    {
        public PayslipsNotSubscribedViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
        }

        public override string NavigationKey => "PayslipsNotSubscribed";
    }
}
