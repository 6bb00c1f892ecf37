/*
 * Lets the user choose how the recipient's bank is found, and opens the matching screen.
 * StartAsync logs a screen-load event and reads the country passed from the previous screen.
 * Neither command stores anything, so the next screens rely on parameters that are already stored.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models.Api;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    /// <summary>
    /// For India: the recipient's bank is found either from its IFSC code (bank details screen)
    /// or by searching for the bank.
    /// </summary>
    public class MoneyTransferBeneficiarySelectOptionViewModel : ViewModelBase
    {
        public override string NavigationKey => "MoneyTransferBeneficiarySelectOption";

        public Country SelectedCountry { get; private set; }

        public IAsyncCommand EnterIFSCCodeAsyncCommand { get; }
        public IAsyncCommand SelectBankAsyncCommand { get; }

        public MoneyTransferBeneficiarySelectOptionViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            EnterIFSCCodeAsyncCommand = Command.Async(ExecuteEnterIFSCCodeCommandAsync);
            SelectBankAsyncCommand = Command.Async(ExecuteSelectBankCommandAsync);
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("AddBeneficiary");

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            EventTracker?.Log("v3_mt_screen_load", new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title }
            });

            // Read after base.StartAsync and the load event, so the screen can show the country
            // the flow was started for.
            SelectedCountry = NavigationService.GetParameter<Country>("SelectedCountry");
        }

        /// <summary>
        /// Opens the bank details screen, where the IFSC code is entered; GetBeneficiaryDetails
        /// later shows the bank found from it.
        /// </summary>
        private Task ExecuteEnterIFSCCodeCommandAsync() =>
            NavigateToAsync("MoneyTransferBeneficiaryBankDetails", NavigationLink.Simple);

        /// <summary>
        /// Opens the bank search; the bank picked there takes precedence over an IFSC lookup on the
        /// review screen.
        /// </summary>
        private Task ExecuteSelectBankCommandAsync() =>
            NavigateToAsync("MoneyTransferSearchBank", NavigationLink.Simple);
    }
}
