/*
 * Serves as the closing status screen for several wizard flows, chosen by
 * NavigationServiceParameters.WizardFlow. StartAsync enables Continue, works out payment success
 * from the navigation's payment response and logs an open event for the flow. Continue then routes
 * by flow. In the ILOE flow, a successful payment first refreshes the subscription details before
 * going to the policy details root, while the other listed flows return to Dashboard. Going back
 * is suppressed, so Continue is the way out.
 */
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.ILOE;
using BelteZo.Models;
using BelteZo.Models.ILOE;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.ILOE
{
    public class ILOEPaymentStatusViewModel : ViewModelBase
    {
        private readonly IILOEService _iloeService;
        /// <summary>
        /// Set once in StartAsync and read later by the ILOE open event and the ILOE continue path.
        /// </summary>
        private bool _isPaymentSuccessful;

        public override string NavigationKey => "ILOEPaymentStatus";


        public ILOEPaymentStatusViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IILOEService iloeService) : base(taskManagerFactory, navigationService)
        {
            _iloeService = iloeService;
        }


        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Enabled at once because this screen only reports a result and needs no input.
            CanContinue = true;

            var paymentResponse = NavigationServiceParameters.ILOE.PaymentResponse;
            // A missing response counts as failure. Otherwise only a Status of "Success", compared
            // with EqualsCI, counts as success. For example, "Success" gives true and "Pending"
            // gives false.
            _isPaymentSuccessful = paymentResponse is not null ? paymentResponse.Status.EqualsCI("Success") : false;

            LogScreenOpenEvent();
        }


        private void LogScreenOpenEvent()
        {
            var eventName = string.Empty;

            switch (NavigationServiceParameters.WizardFlow)
            {
                case "Donations":
                    eventName = "donation_result_screen_open";
                    EventTracker?.Log(eventName);
                    break;
                case "ILOE":
                    eventName = "unemployment_ins_renew_processing_status";
                    // The flag is logged as "True" or "False", the output of bool.ToString.
                    var eventProperties = new Dictionary<string, string> { ["policy_status"] = _isPaymentSuccessful.ToString() };
                    EventTracker?.Log(eventName, eventProperties);
                    break;
                case "SecuritySMSAwareness":
                    eventName = "security_sms_awareness_subscribe_success";
                    EventTracker?.Log(eventName);
                    break;
                default:
                    break;
            }
        }


        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Flows not listed here hit default and do nothing, so the user stays on this screen.
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "ILOE":
                    await NavigateNextToILOEFlowAsync(cancellationToken);
                    break;
                case "SecuritySMSAwareness":
                    EventTracker?.Log("security_sms_awareness_success_done");
                    await NavigateToAsync("Dashboard", NavigationLink.Root);
                    break;
                case "Donations":
                case "SecuritySMSMigration":
                case "ActivateNewCard":
                case "DeactivateAutomaticRecharges":
                    await NavigateToAsync("Dashboard", NavigationLink.Root);
                    break;
                default:
                    break;
            }
        }


        private async Task NavigateNextToILOEFlowAsync(CancellationToken cancellationToken)
        {
            // The subscription is refreshed only after a successful payment. After a failure it
            // navigates straight on with whatever PolicyDetails parameter was already set.
            if (_isPaymentSuccessful)
            {
                try
                {
                    IncrementBusyCounter();
                    var iloeSubscription = await _iloeService.GetILOESubscriptionDetailsV2Async(cancellationToken);

                    // The parameter is replaced only for a SUBSCRIBED, EXPIRED or CANCELLED status
                    // with policy details present. Any other result keeps the previous value.
                    if (iloeSubscription is not null &&
                        (iloeSubscription.SubscriptionStatus.EqualsCI("SUBSCRIBED") ||
                        iloeSubscription.SubscriptionStatus.EqualsCI("EXPIRED") ||
                        iloeSubscription.SubscriptionStatus.EqualsCI("CANCELLED")) && iloeSubscription.PolicyDetails is not null)
                    {
                        NavigationServiceParameters.ILOE.PolicyDetails = iloeSubscription;
                    }
                }
                catch (System.Exception exception)
                {
                    // The error is handled here and navigation below still runs.
                    await ErrorHandler.HandleErrorAsync(exception, cancellationToken);
                }
                finally
                {
                    // Decrementing in finally keeps the busy counter balanced when the request
                    // throws.
                    DecrementBusyCounter();
                }
            }

            // Reached after both success and failure, going to policy details as the new root.
            await NavigateToAsync("ILOEPolicyDetails", NavigationLink.Root);
        }


        protected override Task ExecuteGoBackCommandAsync()
        {
            // Returns without navigating, so a back request leaves the user on this screen.
            return Task.CompletedTask; // To avoid go back
        }
    }
}
