/*
 * Loads statement fees when the screen starts and shows the hard-copy and soft-copy fees as
 * "amount currency" text. The soft-copy fee object is also placed in the shared navigation
 * parameters. SoftCopyViewModel reads it from there to price its confirmation dialog and balance
 * check. The soft-copy command simply pushes that screen.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Statement;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Core.Modules.Transactions
{
    public class StatementsViewModel : ViewModelBase
    {
        private IStatementService _statementService;
        public override string NavigationKey => "Statements";

        public IAsyncCommand SoftCopyAsyncCommand { get; }

        /// <summary>
        /// These have plain private setters, so StartAsync raises the change notification itself
        /// after assigning each one.
        /// </summary>
        public string HardCopyStatementFee { get; private set; }
        public string SoftCopyStatementFee { get; private set; }

        public StatementsViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService, IStatementService statementService) :
            base(taskManagerFactory, navigationService)
        {
            _statementService = statementService;
            SoftCopyAsyncCommand = Command.Async(ExecuteNavigateToSoftCopy);
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("Statement");

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            var statementFees = await _statementService?.GetStatementFees(cancellationToken);
            // Options are matched ignoring case. If several entries share an option, the last one
            // wins. If no soft-copy entry exists, the shared fee stays unset and SoftCopy treats
            // the fee as zero.
            foreach (var feeObj in statementFees)
            {
                if (feeObj.Option.EqualsCI("HardCopy"))
                {
                    // An amount of 25 with currency "USD" gives "25 USD". A missing fee leaves
                    // both parts empty, so the text is just a space.
                    HardCopyStatementFee = $"{feeObj?.Fee?.Amount} {feeObj?.Fee?.Currency}";
                    RaisePropertyChanged(nameof(HardCopyStatementFee));
                }
                if (feeObj.Option.EqualsCI("SoftCopy"))
                {
                    SoftCopyStatementFee = $"{feeObj?.Fee?.Amount} {feeObj?.Fee?.Currency}";
                    RaisePropertyChanged(nameof(SoftCopyStatementFee));
                    // Stored here because SoftCopy reads it from the parameters rather than
                    // fetching the fees again.
                    NavigationServiceParameters.SoftCopyStatementFee = feeObj;
                }

            }
        }

        private async Task ExecuteNavigateToSoftCopy()
        {
            await NavigateToAsync("SoftCopy", NavigationLink.Simple);
        }
    }
}
