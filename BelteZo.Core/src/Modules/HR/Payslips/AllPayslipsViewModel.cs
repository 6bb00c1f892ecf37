/*
 * Loads the user's payslips when the screen starts, wraps each one in a cell view model flagged
 * when a new salary year begins, and opens a chosen payslip in the document preview. The list is
 * built in the backing field and announced only once, when loading ends, so the view sees either
 * null or the finished list. Selecting a payslip fetches its document URL, stores it with a
 * generated name in the shared navigation parameters and then navigates to the preview screen,
 * which reads that name back as its title.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Services.HR;
using BelteZo.Models;
using BelteZo.Models.HR;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.HR.Payslips
{
    public class AllPayslipsViewModel : ViewModelBase
    {
        private readonly IHRService _payslipsService;
        private List<PayslipCellViewModel> _allPayslips;
        private bool _loadingPayslip;

        public IAsyncCommand<Payslip> SelectPayslipAsyncCommand;

        public List<PayslipCellViewModel> AllPayslips
        {
            get => _allPayslips;
            set => Set(ref _allPayslips, value);
        }

        public bool LoadingPayslip
        {
            get => _loadingPayslip;
            private set => Set(ref _loadingPayslip, value);
        }

        public override string NavigationKey => "AllPayslips";

        public AllPayslipsViewModel(ITaskManagerFactory taskManagerFactory, 
            INavigationService navigationService,
            IHRService payslipsService) : base(taskManagerFactory, navigationService)
        {
            _payslipsService = payslipsService;

            SelectPayslipAsyncCommand = Command<Payslip>.Async(ExecuteSelectPayslipCommandAsync, null, null);
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("HR_Payslips");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            await GetAllPayslipsAsync(cancellationToken);
        }

        private async Task GetAllPayslipsAsync(CancellationToken cancellationToken)
        {
            // Cleared without notification; the finally block raises the change once rebuilding
            // ends, so a failed or empty fetch leaves AllPayslips null.
            _allPayslips = null;

            try
            {
                IncrementBusyCounter();

                IReadOnlyList<Payslip> fetchedAllPayslips = await _payslipsService.GetPayslipsAsync(cancellationToken);

                // When the helper finds no payslips the method returns here, and the finally block
                // still ends the busy state and announces the null list.
                if (!EnumerableHelpers.Any(fetchedAllPayslips))
                {
                    // no payslips available
                    return;
                }

                // Starts at 0, so the first non-null payslip is flagged unless its year is 0. The
                // flags expect payslips grouped by year: with years 5, 5, 4 the cells get true,
                // false, true.
                int lastSalaryYear = 0;
                foreach (Payslip payslip in fetchedAllPayslips)
                {
                    if (payslip == null)
                    {
                        continue;
                    }

                    var vm = new PayslipCellViewModel()
                    {
                        Payslip = payslip
                    };

                    if (payslip.SalaryYear != lastSalaryYear)
                    {
                        vm.IsFirstInYear = true;
                        lastSalaryYear = payslip.SalaryYear;
                    }

                    // Created lazily, so if every fetched entry is null the list stays null rather
                    // than empty.
                    if (_allPayslips == null)
                    {
                        _allPayslips = new List<PayslipCellViewModel>();
                    }
                    _allPayslips.Add(vm);
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
                RaisePropertyChanged(nameof(AllPayslips));
            }
        }

        /// <summary>
        /// Command entry point; the task manager supplies the cancellation token to the overload
        /// below.
        /// </summary>
        private async Task ExecuteSelectPayslipCommandAsync(Payslip selectedPayslip)
        {
            await TaskManager.ExecuteWithCancellationToken((ct) => ExecuteSelectPayslipCommandAsync(selectedPayslip, ct));
        }

        private async Task ExecuteSelectPayslipCommandAsync(Payslip selectedPayslip, CancellationToken cancellationToken)
        {
            if (selectedPayslip == null)
            {
                return;
            }

            try
            {
                var telemetryDic = new Dictionary<string, string>
                {
                    { "Payslip Month", DateHelpers.GetMonthNameFromIndex(selectedPayslip.SalaryMonth)},
                    { "Payslip Year", selectedPayslip.SalaryYear.ToString()}
                };

                EventTracker?.Log("hr_payslips_select_payslip", telemetryDic);

                // Drives a loading indicator that the finally block resets whether the URL fetch
                // succeeds, returns blank or throws.
                LoadingPayslip = true;

                string url = await _payslipsService.GetPayslipUrlAsync(selectedPayslip.SalaryMonth, selectedPayslip.SalaryYear, cancellationToken);
                // A blank URL skips navigation without a message; otherwise both values are stored
                // before navigating, because the preview screen takes its title from DocumentName.
                if (!string.IsNullOrWhiteSpace(url))
                {
                    NavigationServiceParameters.DocumentUrl = url;
                    // For a payslip with SalaryYear 7 the name is the DateHelpers name of its
                    // SalaryMonth followed by "_7".
                    NavigationServiceParameters.HR.Documents.DocumentName = DateHelpers.GetMonthNameFromIndex(selectedPayslip.SalaryMonth) + "_" + selectedPayslip.SalaryYear.ToString();

                    await NavigateToAsync("DocumentPreview", NavigationLink.Modal);
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                LoadingPayslip = false;
            }
        }
    }
}
