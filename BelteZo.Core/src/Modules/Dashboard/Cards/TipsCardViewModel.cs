/*
 * Builds the dashboard tips card when started, as five fixed tip cells with localized texts. Three
 * cells carry commands: change mobile number, SMS alerts and change password. The other two show
 * text only. Each command first logs a "v2_dashboard_tips" event with its cell type and then
 * navigates. The two flow-starting commands set the shared WizardFlow navigation parameter before
 * they navigate.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Core.Modules.Dashboard.Cards.Tips;
using BelteZo.Localization;
using BelteZo.Models;
using System;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class TipsCardViewModel : ViewModelBase
    {
        private List<TipCellViewModel> _tipCellViewModels;
        public override string NavigationKey => "DashboardCardsTips";

        public List<TipCellViewModel> TipCellViewModels
        {
            get => _tipCellViewModels;
            set => Set(ref _tipCellViewModels, value);
        }

        public TipsCardViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
        }

        /// <summary>
        /// Runs synchronously and returns a completed task. Unlike the other view models here, it
        /// does not call base.StartAsync.
        /// </summary>
        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            var secureAccountVm = new TipCellViewModel
            {
                TipCellType = TipCellType.SafeAccount,
                Title = LocalizationHelpers.GetString("Tip1_Title"),
                Details = LocalizationHelpers.GetString("Tip1_Details")
            };

            var noCashVm = new TipCellViewModel
            {
                TipCellType = TipCellType.NoCash,
                Title = LocalizationHelpers.GetString("Tip2_Title"),
                Details = LocalizationHelpers.GetString("Tip2_Details")
            };

            // This cell and the change-password cell have no Details text. They show only a title,
            // an action label and a command.
            var updatePhoneNumberVm = new TipCellViewModel
            {
                TipCellType = TipCellType.UpdatePhoneNumber,
                Title = LocalizationHelpers.GetString("Tip3_Title"),
                Action = LocalizationHelpers.GetString("UpdateMobileNumber"),
            };

            updatePhoneNumberVm.SetNavigationCommand(Command.Async(StartChangeMobileNumberFlowAsync));

            var secureCardVm = new TipCellViewModel
            {
                TipCellType = TipCellType.SecureCard,
                Title = LocalizationHelpers.GetString("Tip4_Title"),
                Details = LocalizationHelpers.GetString("Tip4_Description"),
                Action = LocalizationHelpers.GetString("Tip4_Action"),
            };

            secureCardVm.SetNavigationCommand(Command.Async(NavigateToSmsAlertsAsync));

            var changePasswordVm = new TipCellViewModel
            {
                TipCellType = TipCellType.ChangePassword,
                Title = LocalizationHelpers.GetString("Tip5_Title"),
                Action = LocalizationHelpers.GetString("ChangePassword"),
            };

            changePasswordVm.SetNavigationCommand(Command.Async(StartChangePasswordFlowAsync));

            // Assigns the backing field, not the property, so Set raises no change notification
            // for the list. Each start replaces it with freshly built cells.
            _tipCellViewModels = new List<TipCellViewModel>
            {
                secureAccountVm,
                noCashVm,
                updatePhoneNumberVm,
                secureCardVm,
                changePasswordVm
            };

            return Task.CompletedTask;
        }

        private Task StartChangeMobileNumberFlowAsync()
        {
            LogCardSelectedEvent(TipCellType.UpdatePhoneNumber);
            // WizardFlow becomes "ChangeMobileNumber" before navigation to "SelectCardType"
            // begins.
            return StartFlowAsync("SelectCardType", "ChangeMobileNumber");
        }


        private Task StartChangePasswordFlowAsync()
        {
            LogCardSelectedEvent(TipCellType.ChangePassword);
            // Sets the flow inline instead of through StartFlowAsync, with the same effect: the
            // flow is "ChangePassword", then the "PhoneNumber" screen opens.
            NavigationServiceParameters.WizardFlow = "ChangePassword";
            return NavigateToAsync("PhoneNumber");
        }

        private Task NavigateToSmsAlertsAsync()
        {
            LogCardSelectedEvent(TipCellType.SecureCard);
            return NavigateToAsync("ManageSubscriptions");
        }

        private async Task StartFlowAsync(string destinationKey, string wizardFlow)
        {
            NavigationServiceParameters.WizardFlow = wizardFlow;
            await NavigateToAsync(destinationKey);
        }

        private void LogCardSelectedEvent(TipCellType cellType)
        {
            // The enum member name becomes the "Card Type" value; for example,
            // TipCellType.SecureCard is logged as "SecureCard".
            EventTracker?.Log("v2_dashboard_tips",
                new Dictionary<string, string> { { "Card Type", cellType.ToString() } });
        }
    }
}
