/*
 * Lists the user's money transfer recipients with their country names and lets the user delete one
 * or leave for money transfer. On start, GetBeneficiariesAsync builds a new cell list and fetches
 * corridors at most once to turn each recipient's country code into a name. Delete asks for
 * confirmation, sets a global refresh flag, calls the service and then drops the cell from the
 * list. Leaving goes through the deep link service when stories are enabled or gold incentive
 * eligibility holds. Otherwise it opens the money transfer main screen as root on its recipients
 * tab.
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
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Modules.EditBeneficiaries
{
    public class EditBeneficiariesMoneyTransferViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;

        private readonly IMoneyTransferService _moneyTransferService;

        private readonly IDeepLinkingService _deepLinkingService;

        /// <summary>
        /// GetBeneficiariesAsync fills this field directly and bypasses Set, so the change is
        /// announced by an explicit RaisePropertyChanged.
        /// </summary>
        private List<EditBeneficiaryCellViewModel> _beneficiaries;

        public List<EditBeneficiaryCellViewModel> Beneficiaries
        {
            get => _beneficiaries;
            private set => Set(ref _beneficiaries, value);
        }

        public override string NavigationKey => "EditBeneficiaries";

        public IAsyncCommand<EditBeneficiaryCellViewModel> DeleteBeneficiaryAsyncCommand { get; }

        public IAsyncCommand NavigateToMoneyTransferCommand { get; }

        public EditBeneficiariesMoneyTransferViewModel(ITaskManagerFactory taskManagerFactory,
            IDialogService dialogService,
            IMoneyTransferService moneyTransferService,
            INavigationService navigationService,
            IDeepLinkingService deepLinkingService)
            : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;

            _moneyTransferService = moneyTransferService;

            _deepLinkingService = deepLinkingService;

            DeleteBeneficiaryAsyncCommand =
                Command<EditBeneficiaryCellViewModel>.Async(ExecuteDeleteBeneficiaryCommandAsync);
            NavigateToMoneyTransferCommand = Command.Async(ExecuteNavigateToMoneyTransferCommandAsync);
        }

        protected override Task StartAsync(CancellationToken cancellationToken) =>
            GetBeneficiariesAsync(cancellationToken);

        private async Task ExecuteDeleteBeneficiaryCommandAsync(EditBeneficiaryCellViewModel cell)
        {
            var beneficiary = cell?.Beneficiary;
            // A null cell or a cell without a recipient ends the command quietly, with no dialog
            // and no busy change.
            if (beneficiary == null)
            {
                return;
            }

            try
            {
                // The busy state covers both the confirmation dialog and the delete call. The
                // finally block lowers it on every path past the null check.
                IncrementBusyCounter();

                var result = await _dialogService.ShowAsync(
                    LocalizationHelpers.GetString("Beneficiary_Delete_Confirm"),
                    LocalizationHelpers.GetString("CTA_Cancel"),
                    LocalizationHelpers.GetString("CTA_Delete"), false, CancellationToken.None);

                // Any response other than Ok leaves the list and the service untouched.
                if (result == DialogResponse.Ok)
                {
                    // The flag is set before the service call, so a delete that then fails still
                    // marks the recipient list for a forced refresh.
                    Globals.IsMTBeneficiariesForceRefreshRequired = true;

                    await TaskManager.ExecuteWithCancellationToken(ct =>
                        _moneyTransferService
                            .DeleteMoneyTransferBeneficiaryAsync(beneficiary.Id, ct));

                    // List.Remove raises no notification of its own, hence the explicit property
                    // change on the next line.
                    Beneficiaries.Remove(cell);
                    RaisePropertyChanged(nameof(Beneficiaries));
                }
            }
            catch (Exception e)
            {
                // Errors from the dialog or the delete go to the error handler with a token from
                // the task manager.
                await TaskManager.ExecuteWithCancellationToken(ct =>
                    ErrorHandler.HandleErrorAsync(e, ct));
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task ExecuteNavigateToMoneyTransferCommandAsync()
        {
            if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled
                || MoneyTransferHelpers.GetGoldIncentiveEligibility())
            {
                // The fallback shows an error and gives an empty NavigateTo when the deep link
                // cannot be handled.
                await _deepLinkingService?.HandleDeepLinkAsync("/moneytransfer",
                    CancellationToken.None,
                    new DeepLinkFallbackBehaviour
                    {
                        ShowError = true,
                        NavigateTo = string.Empty,
                    });
            }
            else
            {
                // The tab is chosen before navigating so the main screen opens on recipients.
                NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;

                await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
            }
        }

        private async Task GetBeneficiariesAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                // A new list replaces the old one on each load, so reloading never duplicates
                // rows.
                _beneficiaries = new List<EditBeneficiaryCellViewModel>();

                // Corridors stay null until the first non-null recipient. This way they are
                // fetched at most once, and not at all when there are no recipients or only null
                // ones.
                IReadOnlyList<Corridor> countries = null;
                var beneficiaries =
                    await _moneyTransferService.GetMoneyTransferBeneficiariesAsync(cancellationToken);

                if (beneficiaries.Any())
                {
                    foreach (var beneficiary in beneficiaries)
                    {
                        if (beneficiary != null)
                        {
                            if (countries == null)
                            {
                                countries = await _moneyTransferService
                                    .GetMoneyTransferCorridorsAsync(cancellationToken);
                            }

                            // Surrounding spaces are trimmed before matching, e.g. " GB " becomes
                            // "GB".
                            var countryCode = beneficiary.CountryCode2?.Trim();
                            string country = null;

                            // A missing or blank code, or an empty corridor list, skips the lookup
                            // and leaves the country name null.
                            if (!string.IsNullOrWhiteSpace(countryCode) && countries.Any())
                            {
                                // First returns null when no corridor matches, so the country
                                // name stays null and the recipient is still added.
                                country = countries
                                    .First(c => c.Code2.EqualsCI(countryCode))
                                    ?.Name;
                            }

                            _beneficiaries.Add(new EditBeneficiaryCellViewModel(beneficiary, country));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Load failures are only reported to EventTracker. Cells added before the failure
                // stay in the list.
                await EventTracker?.ErrorAsync(exception);
            }
            finally
            {
                DecrementBusyCounter();
                // Raised in finally so the view shows whatever was loaded, even after an error.
                RaisePropertyChanged(nameof(Beneficiaries));
            }
        }
    }
}
