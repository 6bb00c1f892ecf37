/*
 * Loads the input fields for adding a new Nol card from the bill payments service, turns each into
 * an editable InputDetail, and keeps CanContinue in step with their validation as values change.
 * StartAsync fetches the fields first and then a card image URL from remote configuration. On
 * continue, the entered values are copied into separate InputDetail objects and stored as a
 * navigation parameter under this screen's key, together with the user's phone number. Shared
 * static flags then mark the flow as a new-card bill payment before it moves to OTP entry.
 */
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.BillPayments;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Base.Commands;

namespace BelteZo.Core.Modules.NOL
{
    /// <summary>
    /// Implements the value-changed listener so that the InputDetail objects built with this
    /// instance can report edits back through OnValueChanged.
    /// </summary>
    public class EnterNewNolCardDetailsViewModel : ViewModelBase, IInputDetailValueChangedListener
    {
        public override string NavigationKey => "EnterNewNolCardDetails";
        private readonly IValidator _inputDetailsValidator;
        private readonly IBillPaymentsService _billPaymentsService;
        private readonly IUsersService _usersService;
        private List<InputDetail> _details;
        private string _categoryName;
        public string NolCardImageUrl { get; private set; }

        public List<InputDetail> Details
        {
            get => _details; set
            {
                // Setting Details re-runs SetCanContinue, so a new or cleared list is validated at
                // once.
                Set(ref _details, value);
                SetCanContinue();
            }
        }
        public string CategoryName { get => _categoryName; private set => Set(ref _categoryName, value); }
        private readonly IRemoteConfigurationService _remoteConfigurationService;


        public EnterNewNolCardDetailsViewModel(IUsersService usersService, IBillPaymentsService billPaymentsService, ITaskManagerFactory taskManagerFactory,
           INavigationService navigationService, IRemoteConfigurationService remoteConfigurationService)
            : base(taskManagerFactory, navigationService)
        {
            _billPaymentsService = billPaymentsService;
            _usersService = usersService;
            // Created here rather than injected; it is the only rule source SetCanContinue
            // consults.
            _inputDetailsValidator = new InputFieldValidator();
            _remoteConfigurationService = remoteConfigurationService;
        }


        public override void Cleanup()
        {
            // Cleared through the backing field, so there is no change notification and no
            // CanContinue update.
            _details = null;
            base.Cleanup();
        }
        public void OnValueChanged(InputDetail detail)
        {
            // A change to one field re-checks every field, because continuing needs all of them to
            // pass.
            SetCanContinue();
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {

            try
            {
                EventTracker?.Log("nol_enter_card_details_open");
                // GetNolCardFieldsAsync handles its own errors, so the image URL is still fetched
                // when field loading fails. Only errors from the image lookup reach the catch
                // below.
                await GetNolCardFieldsAsync(cancellationToken);
                var key = FirebaseRemoteConfiguration.GetKey("nol_card_image", true);
                NolCardImageUrl = await _remoteConfigurationService?.GetStringAsync(key);
                // NolCardImageUrl has a plain private setter, so the binding is notified here
                // explicitly.
                RaisePropertyChanged(nameof(NolCardImageUrl));
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }

        private async Task GetNolCardFieldsAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Busy state covers the whole fetch, and SetCanContinue reports false while busy.
                IncrementBusyCounter();

                var nolProviderFields = await _billPaymentsService.GetNolProviderFieldsAsync(cancellationToken);
                // A null result leaves the previous _details untouched.
                if (nolProviderFields != null)
                {
                    // The list is built in the backing field, so neither notification nor
                    // validation runs until the finally block.
                    _details = new List<InputDetail>();
                    for (int i = 0; i < nolProviderFields.Count; i++)
                    {
                        // Each field is wired to this view model as its listener and is marked
                        // mandatory whatever the service returns. Its placeholder is the localized
                        // prefix joined directly to the field name, with no separator added here.
                        _details.Add(new InputDetail(this)
                        {
                            FieldId = nolProviderFields[i].FieldId,
                            Type = nolProviderFields[i].Name,
                            IsMandatory = true,
                            Placeholder = LocalizationHelpers.GetString("BillPayments_Details_Enter") + nolProviderFields[i].Name,
                            DigitType = GetDigitTypeForField(nolProviderFields[i].DataType),
                            MaxLength = nolProviderFields[i].MaxLength,
                            MinLength = nolProviderFields[i].MinLength,
                            ProviderId = nolProviderFields[i].ProviderId,
                            CategoryId = nolProviderFields[i].CategoryId,
                            ProviderLogoUrl = nolProviderFields[i].ProviderLogoUrl,
                            ProviderName = nolProviderFields[i].ProviderName
                        });

                    }
                }

            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                // Going through the setter clears the list and forces CanContinue to false.
                Details = null;
            }
            finally
            {
                // Removes any parameter left under this screen's key, such as details stored by an
                // earlier continue.
                NavigationService.DeleteParameter(NavigationKey);
                RaisePropertyChanged(nameof(Details));
                DecrementBusyCounter();
                // Runs after the busy counter is decremented, so the IsBusy check in
                // SetCanContinue no longer blocks the result.
                SetCanContinue();
            }
        }
        private InputFieldDigitType GetDigitTypeForField(string dataType)
        {
            // The comparison is case-insensitive, so "numeric" and "NUMERIC" both map to Numeric.
            // Any other type, such as "TEXT", becomes AlphaNumeric.
            return dataType.EqualsCI("NUMERIC") ? InputFieldDigitType.Numeric : InputFieldDigitType.AlphaNumeric;
        }
        /// <summary>
        /// Checks run in this order: busy, no list, no validator, then each field. An empty list
        /// passes, and the first failing field, for example the second of two, sets false and stops
        /// the loop.
        /// </summary>
        private void SetCanContinue()
        {
            if (IsBusy)
            {
                CanContinue = false;
                return;
            }

            if (Details is null)
            {
                CanContinue = false;
                return;
            }

            if (_inputDetailsValidator is null)
            {
                CanContinue = true;
                return;
            }

            foreach (InputDetail detail in Details)
            {
                if (!_inputDetailsValidator.CheckRule(detail))
                {
                    CanContinue = false;
                    return;
                }
            }
            CanContinue = true;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            var parameters = new Dictionary<string, string>()
            {
                {"MarketingPlatformName",Globals.MarketingPlatformName},

            };
            EventTracker?.Log("nol_enter_card_details_next", parameters);
            List<InputDetail> selectedNolDetails = new List<InputDetail>();
            if (Details.Any())
            {
                for (int i = 0; i < Details.Count; i++)
                {
                    // Copies are built with null instead of this view model, so they are not tied
                    // to this screen as listener. Name takes back the provider field name that was
                    // kept in Type. FieldCode is a fixed literal, the same one
                    // NolRechargeAmountSelectionViewModel compares provider codes against.
                    selectedNolDetails.Add(new InputDetail(null)
                    {
                        FieldId = Details[i].FieldId,
                        Value = Details[i].Value,
                        Name = Details[i].Type,
                        FieldCode = "784000000000014",
                        ProviderName = Details[i].ProviderName,
                        ProviderId = Details[i].ProviderId,
                        CategoryId = Details[i].CategoryId
                    });

                   
                }
            }
            // Stored under this screen's own key; the next load of this screen deletes it in
            // GetNolCardFieldsAsync.
            NavigationService.AddParameter(NavigationKey, selectedNolDetails);
            var phoneNumber = await _usersService.GetUserPhoneNumberAsync(cancellationToken);
            NavigationService.AddParameter("PhoneNumber", phoneNumber);
            // Static flags are set before navigating so that the OTP screen sees this as the
            // new-card bill payment flow.
            NavigationServiceParameters.Nol.IsNewNolFlow = true;
            NavigationServiceParameters.OTPReason = "BillPayment";
            await NavigateToAsync("OtpCode", NavigationLink.Simple);
        }
    }
}
