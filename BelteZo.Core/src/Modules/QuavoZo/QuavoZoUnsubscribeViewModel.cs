/*
 * Drives a page that offers the subscription again to a user who is leaving it, using remote
 * configuration for prices and benefit details and the shared navigation parameters for the
 * current subscription state. StartAsync loads the benefit list, the cached value-props response
 * and both price strings, and only then enables continuing. The subscribe command either sends
 * still-active, not-canceled users to a help video page or asks for confirmation with the
 * VAT-inclusive price. On confirmation it calls the service, refreshes the stored details and
 * opens the congratulations page. Failures end in an error dialog.
 */
using BelteZo.Api.Dtos.QuavoZo;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Localization;
using BelteZo.Models;
using Newtonsoft.Json;
using BelteZo.Models.QuavoZo;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class QuavoZoUnsubscribeViewModel : ViewModelBase
    {
        private readonly IQuavoZoService _quavoZoService;
        private readonly IDialogService _dialogService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        /// <summary>
        /// Filled by StartAsync and used only to build the confirmation dialog text, so it is never
        /// bound to the view.
        /// </summary>
        private string _subscriptionAmountVatInc;

        private ValuePropsQuavoZo _valuePropsQuavoZo;

        public Models.QuavoZo.ValuePropsQuavoZo ValuePropsQuavoZo
        {
            get => _valuePropsQuavoZo;
            private set => Set(ref _valuePropsQuavoZo, value);
        }

        public string SubscriptionAmount { get; private set; }

        /// <summary>
        /// Built in the constructor so every invocation runs through the task manager with a
        /// cancellation token.
        /// </summary>
        public readonly IAsyncCommand SubscribeAsyncCommand;

        public override string NavigationKey { get; } = "UnsubscribeQuavoZo";

        public QuavoZoUnsubscribeViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IRemoteConfigurationService remoteConfigurationService,
            IQuavoZoService quavoZoService,
            IDialogService dialogService)
            : base(taskManagerFactory, navigationService)
        {
            _remoteConfigurationService = remoteConfigurationService;
            _quavoZoService = quavoZoService;
            _dialogService = dialogService;
            SubscribeAsyncCommand = Command.Async(ExecuteSubscribeAsyncCommand);
        }

        private Task ExecuteSubscribeAsyncCommand()
        {
            return TaskManager.ExecuteWithCancellationToken(ExecuteSubscribeCommandAsync);
        }

        private async Task ExecuteSubscribeCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                EventTracker?.Log("Quavozo_unsubscribe_page_cta_click");

                // Incremented inside the try so the finally block always balances it, including
                // the early return after navigating to the video page.
                IncrementBusyCounter();
                var valuePropsQuavoZoData = NavigationServiceParameters.QuavoZo.ValuePropsResponse;

                // A subscription that is still active and not canceled needs no new purchase, so
                // the user is sent to the help video instead of the confirmation dialog.
                if (valuePropsQuavoZoData.Data.UserHasCanceled == false && valuePropsQuavoZoData.Data.IsActive)
                {
                    await NavigateToAsync("UnsubscribeVideoHelperQuavoZo");
                    return;
                }

                // The message is the VAT-inclusive amount, a space, then the localized text; if
                // StartAsync never loaded the amount, the message starts with just the space.
                var dialogResponse = await _dialogService.ShowAsync(
                    LocalizationHelpers.GetString("QuavoZo_Title"),
                    _subscriptionAmountVatInc + ' ' +
                    LocalizationHelpers.GetString("QuavoZo_Subscription_dialog_Title"),
                    LocalizationHelpers.GetString("CTA_Cancel"),
                    LocalizationHelpers.GetString("QuavoZo_Subscribe_CTA_Dialog"),
                    false,
                    cancellationToken);

                // Only an explicit Ok starts the subscription; any other response skips straight
                // to the cancel check below.
                if (dialogResponse == DialogResponse.Ok)
                {
                    EventTracker?.Log("Quavozo_unsubscribe_page_cta_click_confirm");
                    // Without a type id there is nothing to request, so the confirmed dialog
                    // silently does nothing.
                    int? contractTypeId = valuePropsQuavoZoData?.Data?.QuavoZoTypeId;

                    if (contractTypeId != null)
                    {
                        try
                        {
                            var subscribeRequest = new QuavoZoSubscribeRequest { QuavoZoTypeId = contractTypeId.Value };

                            SubscribeResponseQuavoZo subscriptionResponse =
                                await _quavoZoService.Subscribe(subscribeRequest, cancellationToken);

                            //Get again the QuavoZo Detail for unsubscribe, because the state changed
                            if (subscriptionResponse != null && subscriptionResponse.Successful)
                            {
                                // The refresh happens before navigating so the next page sees the
                                // changed state; a null or unsuccessful response leaves everything
                                // unchanged and shows no error.
                                NavigationServiceParameters.QuavoZo.ValuePropsResponse =
                                    await _quavoZoService.GetQuavoZoDetails(cancellationToken);

                                NavigationServiceParameters.QuavoZo.SubscribeResponseQuavoZo =
                                    subscriptionResponse;

                                // Tells the congratulations page which flow it was reached from.
                                NavigationServiceParameters.WizardFlow = "UnSubscribeQuavoZo";
                                await NavigateToAsync("QuavoZoCongratulations");
                            }
                        }
                        catch (Exception e)
                        {
                            if (e is ApiException exception)
                            {
                                // The API error body is parsed as a SubscribeQuavoZoResponseDto
                                // so the membership-not-ended case can get its own message; every
                                // other API or non-API failure falls back to the generic
                                // subscription error.
                                if (StringsHelpers.EqualsCI(
                                    Helpers.QuavoZoHelper.GetApiErrorMessage(exception),
                                    Globals.QuavoZoErrors.C3_DEV_C3P_MEMBERSHIP_DID_NOT_END_YET))
                                {
                                    var errorMessage = LocalizationHelpers.GetString("QuavoZo_Error_Already_Subscribed");

                                    await _dialogService.ShowErrorAsync(errorMessage, cancellationToken);
                                }
                                else
                                {
                                    await ShowErrorDialog(cancellationToken);
                                }
                            }
                            else
                            {
                                await ShowErrorDialog(cancellationToken);
                            }
                        }
                    }
                }

                // Logged separately from the Ok branch, so a confirmed subscription never records
                // a cancel event.
                if (dialogResponse == DialogResponse.Cancel)
                {
                    EventTracker?.Log("Quavozo_unsubscribe_page_cta_click_cancel");
                }
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
                await ShowErrorDialog(cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Reads the display price from remote configuration under the shown key; the value is
        /// returned as a string and never parsed.
        /// </summary>
        public async Task<string> GetQuavoZoSubscriptionAmount()
        {
            var remoteConfigAmountKey =
                FirebaseRemoteConfiguration.GetKey("drararix_plus_new_unsubscription_amount", true);
            return await _remoteConfigurationService?.GetStringAsync(remoteConfigAmountKey);
        }

        public async Task<string> GetQuavoZoSubscriptionAmountVatInc()
        {
            var remoteConfigAmountKey =
                FirebaseRemoteConfiguration.GetKey("drararix_plus_new_unsubscription_amount_vat_inc", true);
            return await _remoteConfigurationService?.GetStringAsync(remoteConfigAmountKey);
        }

        private async Task ShowErrorDialog(CancellationToken cancellationToken)
        {
            await _dialogService.ShowErrorAsync(LocalizationHelpers.GetString("QuavoZo_Error_Subscription_Dialog_Message"), cancellationToken);
        }

        /// <summary>
        /// Every load below must succeed for CanContinue to become true; the first exception skips
        /// the remaining steps and leaves the page unable to continue.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("Quavozo_unsubscribe_page_open");
            try
            {
                // Runs first, so malformed benefit JSON stops the price lookups as well.
                await GetValuePropsBenefitsDetails();

                // Assigning the backing field directly bypasses Set, so change notification is
                // raised by hand, and only when a response was cached.
                if ((_valuePropsQuavoZo = NavigationServiceParameters.QuavoZo.ValuePropsResponse) != null)
                    RaisePropertyChanged(nameof(ValuePropsQuavoZo));

                SubscriptionAmount = await GetQuavoZoSubscriptionAmount();
                // The property has a plain private setter with no notification, so the binding is
                // refreshed explicitly.
                RaisePropertyChanged(nameof(SubscriptionAmount));

                _subscriptionAmountVatInc = await GetQuavoZoSubscriptionAmountVatInc();

                CanContinue = true;
            }
            catch (Exception exception)
            {
                // Errors are only logged here; the user gets no dialog and CanContinue stays
                // unchanged.
                EventTracker?.ErrorAsync(exception);
            }
        }

        /// <summary>
        /// Stores the parsed benefit list in the shared navigation parameters rather than on this
        /// view model, so other pages in the flow can read it.
        /// </summary>
        private async Task GetValuePropsBenefitsDetails()
        {
            var valuePropsDetailsKey = FirebaseRemoteConfiguration.GetKey("drararix_plus_benefit_values_map", true);
            // The remote value must be a JSON array of QuavoZoBenefitsDetails; malformed JSON
            // throws and is caught by StartAsync.
            NavigationServiceParameters.QuavoZo.QuavoZoBenefitsDetails =
                JsonConvert.DeserializeObject<global::System.Collections.Generic.IReadOnlyList<QuavoZoBenefitsDetails>>(
                    await _remoteConfigurationService?.GetStringAsync(valuePropsDetailsKey));
        }

        /// <summary>
        /// Logs the back-button event before leaving, so the event is recorded even if navigation
        /// fails.
        /// </summary>
        protected override async Task ExecuteGoBackCommandAsync()
        {
            EventTracker?.Log("Quavozo_unsubscribe_page_click_back_button");

            await NavigationService.NavigateBackAsync();
        }
    }
}
