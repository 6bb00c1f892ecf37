/*
 * Acts as a short processing screen that, as soon as it starts, posts either an installment
 * payment or a policy renewal and then leaves. The choice and its inputs come from the shared
 * NavigationServiceParameters.ILOE state. A non-null PaymentResponse is written back there before
 * moving to the payment status screen. A null response or an exception sends the user back to
 * policy details, so each path ends in a navigation away.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.ILOE;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.ILOE;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.ILOE
{
    public class ILOEProcessingPaymentViewModel : ViewModelBase
    {
        private readonly IILOEService _iloeService;
        private readonly IDialogService _dialogService;

        public override string NavigationKey => NavigationKeys.ILOE.ILOEProcessingPayment;

        public ILOEProcessingPaymentViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IILOEService iloeService, IDialogService dialogService) : base(taskManagerFactory, navigationService)
        {
            _iloeService = iloeService;
            _dialogService = dialogService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            EventTracker?.Log(EventNames.ILOE.unemployment_ins_renew_processing_screen_open);

            // The request is awaited inside start, so leaving this screen happens as part of
            // opening it.
            await PostILOERenewalRequestAsync(cancellationToken);
        }

        private async Task PostILOERenewalRequestAsync(CancellationToken cancellationToken)
        {
            PaymentResponse paymentResponse = null;

            try
            {
                if (NavigationServiceParameters.ILOE.IsPayingForInstallment)
                {
                    // With no installment, the number falls back to 0 and the due date to null,
                    // and the request is still sent with those values.
                    var installmentNumber = NavigationServiceParameters.ILOE.Installment?.InstallmentNumber ?? 0;
                    var dueDate = NavigationServiceParameters.ILOE.Installment?.DueDate;
                    var payNowRequest = new ILOEPayNowRequest
                    {
                        DueDate = dueDate,
                        InstallmentNumber = installmentNumber
                    };
                    paymentResponse = await _iloeService.PostILOEPayNowRequestAsync(payNowRequest, cancellationToken);
                }
                else
                {
                    paymentResponse = await _iloeService.PostILOERenewalRequestAsync(cancellationToken);
                }

                if (paymentResponse != null)
                {
                    // The response and the wizard flow are stored before navigating, so they are
                    // already set when the payment status screen starts.
                    NavigationServiceParameters.ILOE.PaymentResponse = paymentResponse;
                    NavigationServiceParameters.WizardFlow = WizardFlow.ILOE;
                    await NavigateToAsync(NavigationKeys.ILOE.ILOEPaymentStatus, NavigationLink.Simple);

                    return;
                }

                // A null response without an exception counts as a generic failure. The user
                // dismisses an OK dialog and is then taken back to policy details.
                var title = LocalizationHelpers.GetError("Generic");
                var submitButtonText = LocalizationHelpers.GetString("CTA_Ok");
                await _dialogService.ShowAsync(null, title, submitButtonText, cancellationToken);
                await NavigateToAsync(NavigationKeys.ILOE.ILOEPolicyDetails, NavigationLink.Simple);
            }
            catch (Exception ex)
            {
                // Errors go through the shared handler rather than a dialog, then reach the same
                // fallback screen used for a null response.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                await NavigateToAsync(NavigationKeys.ILOE.ILOEPolicyDetails, NavigationLink.Simple);
            }
        }
    }
}
