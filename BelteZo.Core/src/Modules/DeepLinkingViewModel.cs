/*
 * Declares a view model with no state or behaviour beyond its "DeepLinking" navigation key and the
 * services it passes to the base.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;

namespace BelteZo.Core.Modules
{
    public class DeepLinkingViewModel : ViewModelBase
    {
        public override string? NavigationKey => "DeepLinking";

        public DeepLinkingViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
        }
    }
}
