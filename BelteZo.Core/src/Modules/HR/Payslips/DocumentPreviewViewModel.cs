/*
 * Modal screen for a document whose details were stored in the shared navigation parameters by the
 * screen that opened it; its title is that stored document name, or an empty string when none was
 * set.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Models.HR;

namespace BelteZo.Core.Modules.HR.Payslips
{
    public class DocumentPreviewViewModel : ViewModelBase
    {
        public override string NavigationKey => "DocumentPreview";

        public DocumentPreviewViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
        }

        protected override string GetTitle()
        {
            return NavigationServiceParameters.HR.Documents.DocumentName ?? "";
        }
    }
}
