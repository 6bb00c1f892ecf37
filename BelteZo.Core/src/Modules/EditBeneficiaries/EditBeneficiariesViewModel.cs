/*
 * A plain screen sharing the EditBeneficiaries navigation key with the money transfer variant. It
 * supplies only a localized title and has no data or commands of its own.
 */
using System.Diagnostics.CodeAnalysis;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.EditBeneficiaries
{
    public class EditBeneficiariesViewModel : ViewModelBase
    {
        public override string NavigationKey => "EditBeneficiaries";

        [SuppressMessage("ReSharper", "RedundantAssignment")]
        public EditBeneficiariesViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService) { }

        protected override string GetTitle() =>
            LocalizationHelpers.GetString("Profile_EditBeneficiaries");
    }
}
