using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.QuavoZo;
using BelteZo.Models.Consts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class ValuePropsQuavoZoViewModel : ViewModelBase
    {
        private readonly IQuavoZoService _quavoZoService;
        private readonly IDialogService _dialogService;
        private readonly ISubscriptionsService _subscriptionsService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private Models.QuavoZo.ValuePropsQuavoZo _valuePropsQuavoZo;

        public ValuePropsQuavoZoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            IRemoteConfigurationService remoteConfigurationService,
            IQuavoZoService quavoZoService,
            ISubscriptionsService subscriptionsService) : base(taskManagerFactory, navigationService)
        {
            _quavoZoService = quavoZoService;
            _subscriptionsService = subscriptionsService;
            _dialogService = dialogService;
            _remoteConfigurationService = remoteConfigurationService;

            SubscribeAsyncCommand = Command.Async(
                ExecuteSubscribeCommandAsync
            );

            RemindMeLaterCommand = Command.Async(
                ExecuteRemindMeLaterCommand
            );

            TermsAndConditionCommand = Command.Async(
                ExecuteTermsAndConditionCommand
            );
        }

        public IAsyncCommand SubscribeAsyncCommand { get; }

        public IAsyncCommand RemindMeLaterCommand { get; }

        public IAsyncCommand TermsAndConditionCommand { get; }

        public Models.QuavoZo.ValuePropsQuavoZo ValuePropsQuavoZo
        {
            get => _valuePropsQuavoZo;
            private set => Set(ref _valuePropsQuavoZo, value);
        }

        public override string NavigationKey => "ValuePropsQuavoZo";

        private async Task ExecuteTermsAndConditionCommand()
        {
            await NavigateToAsync(NavigationKeys.TermsAndConditions, NavigationLink.Simple);
        }

        private async Task ExecuteRemindMeLaterCommand()
        {
            EventTracker.Log("quavozo_remind_me_later");
            await NavigateToAsync(NavigationKeys.Dashboard, NavigationLink.Simple);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker.Log("QuavoZo_subscribe_landing_page");
            // This is async void and is not awaited, so the benefits list may still be unset when
            // the rest of StartAsync runs. It catches and logs its own exceptions.
            GetValuePropsBenefitsDetails();

            // Fetching earlier recieved data on PayPlusLobbyVieModel.
            try
            {
                // The field is set directly and the change is raised by hand only when there is
                // data, so a null response leaves the bound property unchanged.
                _valuePropsQuavoZo = NavigationServiceParameters.QuavoZo.ValuePropsResponse;

                if (_valuePropsQuavoZo != null)
                {
                    RaisePropertyChanged(nameof(ValuePropsQuavoZo));
                }
            }
            catch (Exception e)
            {
                await EventTracker.ErrorAsync(e);
            }
        }

        /// <summary>
        /// Method<see cref="GetValuePropsBenefitsDetails"/> call to remoteconfig to point to benefits bucket of the API.
        /// </summary>
        private async void GetValuePropsBenefitsDetails()
        {
            // The benefits map is read as a JSON array of QuavoZoBenefitsDetails from the remote
            // config value stored under this key.
            try
            {
                var valuePropBenefitsDetailsMapKey = FirebaseRemoteConfiguration.GetKey("drararix_plus_benefit_values_map", true);

                NavigationServiceParameters.QuavoZo.QuavoZoBenefitsDetails = JsonConvert.DeserializeObject<IReadOnlyList<QuavoZoBenefitsDetails>>(
             await _remoteConfigurationService?.GetStringAsync(valuePropBenefitsDetailsMapKey));
            }
            catch (Exception e)
            {
                await EventTracker.ErrorAsync(e);
            }
        }

        /// <summary>
        /// The token-taking overload runs through TaskManager, which supplies the cancellation
        /// token.
        /// </summary>
        private Task ExecuteSubscribeCommandAsync() =>
            TaskManager.ExecuteWithCancellationToken(ExecuteSubscribeCommandAsync);

        /// <summary>
        /// This method <see cref="ValuePropsQuavoZoViewModel"/> is responsible for showing the confirmation dialog when the user presses subcribe cta in valuepropsscreen.User can accept or cancel the dialog.
        /// </summary>
        private async Task ExecuteSubscribeCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                // The busy counter goes up before any awaited work and is always released in
                // finally, so every exit path leaves it balanced.
                IncrementBusyCounter();

                // Fetching previous valuePropsQuavoZoResponse received on PayPlusLobbyVieModel/Wizards.
                ValuePropsQuavoZo valuePropsQuavoZoData = NavigationServiceParameters.QuavoZo.ValuePropsResponse;

                await LogEvent(cancellationToken, "quavozo_subscribe_valueprops_screen");

                var response = await _dialogService.ShowAsync(
                         LocalizationHelpers.GetString("QuavoZo_Title"),
                         $"AED {valuePropsQuavoZoData?.Data?.PriceVatInclusive} {LocalizationHelpers.GetString("QuavoZo_Subscription_dialog_Title")}",
                         LocalizationHelpers.GetString("CTA_Cancel"),
                         LocalizationHelpers.GetString("QuavoZo_Subscribe_CTA_Dialog"),
                         false,
                         cancellationToken
                     );

                if (response == DialogResponse.Ok)
                {
                    // Subscribing needs a plan type id; when the stored response has no Data or no
                    // type id, confirming the dialog does nothing and shows no message.
                    if (valuePropsQuavoZoData?.Data?.QuavoZoTypeId is { } quavoZoTypeId)
                    {
                        try
                        {
                            var quavoZoSubscribeRequest = new QuavoZoSubscribeRequest()
                            {
                                QuavoZoTypeId = quavoZoTypeId,
                            };

                            var subscriptionResponse = await _quavoZoService.Subscribe(quavoZoSubscribeRequest,
                                                                                                    cancellationToken);

                            // Only a non-null successful response moves on; an unsuccessful one
                            // without an exception leaves the user on this screen without
                            // feedback.
                            if (subscriptionResponse != null && subscriptionResponse.Successful)
                            {
                                await LogEvent(cancellationToken, "QuavoZo_subscribe_confirm_landing_page");

                                // Details are fetched again after subscribing so that later
                                // screens see the post-subscription state and not the lobby's
                                // earlier copy.
                                NavigationServiceParameters.QuavoZo.ValuePropsResponse = await _quavoZoService.GetQuavoZoDetails(cancellationToken);
                                NavigationServiceParameters.QuavoZo.SubscribeResponseQuavoZo = subscriptionResponse;
                                // The congratulations screen can use WizardFlow to tell that it
                                // was reached from this screen.
                                NavigationServiceParameters.WizardFlow = "ValuePropsQuavoZo";
                                await NavigateToAsync("QuavoZoCongratulations", NavigationLink.Simple);
                            }
                        }
                        catch (Exception e)
                        {
                            if (e is ApiException apiException)
                            {
                                // The API error body is parsed as JSON; if it is not valid JSON or
                                // has no ErrorMessage, the generic error dialog is shown.
                                if (QuavoZoHelper.GetApiErrorMessage(apiException)?.EqualsCI(Globals.QuavoZoErrors.C3_DEV_C3P_MEMBERSHIP_DID_NOT_END_YET) == true)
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

                if (response == DialogResponse.Cancel)
                {
                    // A dismissal that is neither Yes nor No is not logged.
                    EventTracker.Log("QuavoZo_subscribe_cancel", null);
                }
            }
            catch (Exception ex)
            {
                // This catches errors from outside the inner try, such as analytics or the dialog
                // itself, and shows a generic error message to the user.
                await EventTracker.ErrorAsync(ex);
                await ShowErrorDialog(cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Method <see cref="ShowErrorDialog(CancellationToken)"/> call to display the error with a generic message
        /// </summary>
        private async Task ShowErrorDialog(CancellationToken cancellationToken)
        {
            await _dialogService.ShowErrorAsync(LocalizationHelpers.GetString("QuavoZo_Error_Subscription_Dialog_Message"), cancellationToken);
        }

        /// <summary>
        /// Type ids 0 and 1 get the subscribe wording and any other id gets the upgrade wording;
        /// amount is put into the localized format string.
        /// </summary>
        public string GetCtaButtonTitle(int quavoZoTypeId, string amount)
        {
            return quavoZoTypeId switch
            {
                0 or 1 => string.Format(LocalizationHelpers.GetString("QuavoZo_Video_Button_Text"), amount),
                _ => string.Format(LocalizationHelpers.GetString("QuavoZo_Video_Button_Upgrade_Text"), amount)
            };
        }

        /// <summary>
        /// This method <see cref="LogEvent(CancellationToken, string)"/> obtains the user's subscriptions from <see cref="ISubscriptionsService"/>, takes the first one with code "T", "S" and "BE" and logs the event with their active state, e.g. "balance_inquirey_subscription":"True", "salary_alerts_subscription":"False", "security_alerts_subscription":"False".
        /// If a subscription is not found its value is logged as `null`.
        /// </summary>
        private async Task LogEvent(CancellationToken cancellationToken, string eventName)
        {
            // Analytics must never break the subscribe flow, so any failure here is swallowed and
            // the event is not sent.
            try
            {
                IReadOnlyList<Subscription> subscriptions = await _subscriptionsService?.GetUserSubscriptionsAsync(cancellationToken);
                // First returns null when no subscription has the code (or the list is null), so
                // a missing subscription is logged with a null value rather than dropping the event.
                var subscriptionSecurityAlert = subscriptions?.First(sub => sub.Code.EqualsCI("T"));
                var subscriptionSalaryAlert = subscriptions?.First(sub => sub.Code.EqualsCI("S"));
                var subscriptionBalanceInquiry = subscriptions?.First(sub => sub.Code.EqualsCI("BE"));

                var eventData = new Dictionary<string, string>
                {
                    { "balance_inquirey_subscription", subscriptionBalanceInquiry is not null ? subscriptionBalanceInquiry.IsActive.ToString() : null },
                    { "salary_alerts_subscription", subscriptionSalaryAlert is not null ? subscriptionSalaryAlert.IsActive.ToString() : null },
                    { "security_alerts_subscription", subscriptionSecurityAlert is not null ? subscriptionSecurityAlert.IsActive.ToString() : null },
                };
                BelteZo.Base.Monitoring.MonitoringHelpers.LogEvent(eventName, eventData);
            }
            catch (Exception) { }
        }
    }
}
