/*
 * Loads the premium payment options, preselects the annual one and lets the user pick another
 * before moving on to terms and conditions. The choice lives in
 * NavigationServiceParameters.ILOE.SelectedPaymentOption, which the summary screen reads later.
 * CanContinue is kept in step with whether that selection is non-null. Loading runs once from
 * start, while the select command updates the stored selection and logs the chosen mode.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.ILOE;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.ILOE;
using BelteZo.Base.Commands;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.ILOE
{
    public class ILOESelectPremiumViewModel : ViewModelBase
    {
        private readonly IILOEService _iloeService;
        /// <summary>
        /// The loader writes this backing field directly, so the change is announced by an explicit
        /// RaisePropertyChanged rather than by Set.
        /// </summary>
        private IReadOnlyList<ILOEPaymentOption> _paymentOptions;

        public IReadOnlyList<ILOEPaymentOption> PaymentOptions
        {
            get => _paymentOptions;
            private set => Set(ref _paymentOptions, value);
        }

        public IAsyncCommand<ILOEPaymentOption> SelectPaymentOptionAsyncCommand { get; }
        public override string NavigationKey => NavigationKeys.ILOE.ILOESelectPremium;

        public ILOESelectPremiumViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IILOEService iiloeService) : base(taskManagerFactory, navigationService)
        {
            _iloeService = iiloeService;

            // The view calls this command with the option the user tapped.
            SelectPaymentOptionAsyncCommand = Command<ILOEPaymentOption>.Async(ExecuteSelectPaymentOptionCommandAsync);
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("ILOE_SelectPremium_Title");

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            EventTracker?.Log(EventNames.ILOE.unemployment_ins_paymentoptn_screen_open);

            await GetPaymentOptionsAsync(cancellationToken);
        }

        private async Task GetPaymentOptionsAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Assigned to the field rather than the property, so no change notice fires until
                // the finally block.
                _paymentOptions = await _iloeService.GetILOEPaymentOptionsAsync(cancellationToken);
                // First returns null when no annual option exists. Then nothing is marked selected,
                // the stored selection is set to null and Continue stays off; the list is kept.
                var defaultOption = PaymentOptions?.First(x => x.PaymentMode.EqualsCI("Annual"));
                if (defaultOption != null)
                {
                    // IsSelected is set on the option object itself, marking the preselected row
                    // for the view.
                    defaultOption.IsSelected = true;
                }
                NavigationServiceParameters.ILOE.SelectedPaymentOption = defaultOption;
                CanContinue = defaultOption != null;
            }
            catch (Exception ex)
            {
                // On failure, both the list and the stored selection are cleared, so a selection
                // left over from an earlier visit cannot reach Continue.
                _paymentOptions = null;
                NavigationServiceParameters.ILOE.SelectedPaymentOption = null;
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Runs on both paths and recomputes CanContinue from the stored selection, which
                // makes it false after an error. The list notice lets the view redraw whatever was
                // loaded or cleared.
                CanContinue = NavigationServiceParameters.ILOE.SelectedPaymentOption != null;
                RaisePropertyChanged(nameof(PaymentOptions));
            }
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Guards against Continue running with nothing selected, for example after a failed
            // load.
            if (NavigationServiceParameters.ILOE.SelectedPaymentOption == null)
            {
                return;
            }

            await NavigateToAsync(NavigationKeys.ILOE.ILOETermsAndConditions, NavigationLink.Simple);
        }

        private Task ExecuteSelectPaymentOptionCommandAsync(ILOEPaymentOption paymentOption)
        {
            // The list is re-announced so the view refreshes its rows. This method does not touch
            // any option's IsSelected flag.
            RaisePropertyChanged(nameof(PaymentOptions));
            NavigationServiceParameters.ILOE.SelectedPaymentOption = paymentOption;
            CanContinue = NavigationServiceParameters.ILOE.SelectedPaymentOption != null;

            var analyticsProperties = new Dictionary<string, string>
            {
                ["payment_mode"] = paymentOption.Name
            };
            EventTracker?.Log(EventNames.ILOE.unemployment_ins_paymentoptn_selected, analyticsProperties);

            return Task.CompletedTask;
        }
    }
}
