/*
 * Builds the add-biller form for a selected provider and passes the entered values on to the
 * review step. StartAsync reads the country, category and provider from navigation parameters.
 * GetBillerFieldsAsync then fetches the provider's fields and turns them into Details: a nickname
 * entry always comes first, followed by one entry per fetched field. Entries are created with this
 * view model as their value-changed listener, and OnValueChanged re-runs SetCanContinue, which
 * enables continue only when every entry passes the input validator. ExecuteContinueCommandAsync
 * flattens the nickname, country, biller and field values into a list, stores it under the
 * BillerDetail navigation key and navigates to BillerReview.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;

namespace BelteZo.Core.Modules.BillPayments
{
    public class BillerDetailViewModel : ViewModelBase, IInputDetailValueChangedListener
    {
        /// <summary>
        /// Created in the constructor as an InputFieldValidator; SetCanContinue applies its
        /// CheckRule to each entry of Details.
        /// </summary>
        private readonly IValidator _inputDetailsValidator;
        private readonly IBillPaymentsService _billPaymentsService;
        private Country _country;
        private List<InputDetail> _details;
        private string _categoryName;
        private BillPaymentProvider _provider;

        public Country Country => _country;

        public override string NavigationKey => "BillerDetail";
        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("BillPayments_AddBiller");
        }

        /// <summary>
        /// Assigning through this property, unlike writing _details directly, also recomputes
        /// CanContinue.
        /// </summary>
        public List<InputDetail> Details
        {
            get => _details;
            set
            {
                Set(ref _details, value);
                SetCanContinue();
            }
        }
        public string CategoryName
        {
            get => _categoryName;
            private set => Set(ref _categoryName, value);
        }
        public BillPaymentProvider Provider
        {
            get => _provider;
            private set => Set(ref _provider, value);
        }

        /// <summary>
        /// Index within Details of the provider's phone-number field, or -1 when there is none; it
        /// is set by GetBillerFieldsAsync.
        /// </summary>
        public int PhoneNumberFieldIndex = -1;

        public BillerDetailViewModel(IBillPaymentsService billPaymentsService, ITaskManagerFactory taskManagerFactory, INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            _billPaymentsService = billPaymentsService;
            _inputDetailsValidator = new InputFieldValidator();
        }

        /// <summary>
        /// Clears the field list and country before base cleanup; Provider and CategoryName are
        /// left as they are.
        /// </summary>
        public override void Cleanup()
        {
            _details = null;
            _country = null;
            base.Cleanup();
        }
        public void OnValueChanged(InputDetail detail)
        {
            SetCanContinue();
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            _country = NavigationService.GetParameter<Country>("BillPaymentsSelectedCountry");
            Category category = NavigationService.GetParameter<Category>("SelectedCategory");
            // A missing category gives -1 as the category id sent with the fields request, and
            // leaves CategoryName null.
            int categoryId = category?.CategoryId ?? -1;
            CategoryName = category?.CategoryName;
            Provider = NavigationService.GetParameter<BillPaymentProvider>("SelectedProvider");
            // Without a selected provider no fields are fetched, and Details keeps whatever it
            // held before.
            if (Provider != null)
            {
                await TaskManager.ExecuteWithCancellationToken(ct => GetBillerFieldsAsync(ct, categoryId, Provider.Id, NavigationServiceParameters.BillPayments.SelectedSubProviderId));
                // The sub-provider id is used once: it is reset to 0 after the fetch, so a later
                // visit does not reuse it.
                NavigationServiceParameters.BillPayments.SelectedSubProviderId = 0;
            }

        }

        /// <summary>
        /// Requests the provider's fields and rebuilds _details from them. On failure the error is
        /// reported and Details is set to null, which keeps continue disabled.
        /// </summary>
        private async Task GetBillerFieldsAsync(CancellationToken cancellationToken, int categoryId, int providerId, int subProviderId)
        {
            try
            {
                IncrementBusyCounter();
                var fields = await _billPaymentsService.GetBillerFieldsAsync(categoryId, providerId, subProviderId, cancellationToken);
                // When the service returns null, _details and PhoneNumberFieldIndex keep their
                // earlier values.
                if (fields != null)
                {
                    // The nickname entry sits at index 0, so fetched fields start at index 1;
                    // ExecuteContinueCommandAsync depends on this layout.
                    _details = new List<InputDetail> {
                        new InputDetail(this)
                        {
                            IsMandatory = true,
                            Type = LocalizationHelpers.GetString("BillPayments_Nickname_Placeholder"),
                            Placeholder = LocalizationHelpers.GetString("BillPayments_EnterNickname_Placeholder") ?? "",
                            DigitType = InputFieldDigitType.Default,
                            MinLength = 1,
                            MaxLength = 20
                        }
                    };
                    // Starts at -1; a phone field takes the current count of Details, which is its
                    // index once added: a phone field at fields[2] gives 1 + 2 = 3.
                    PhoneNumberFieldIndex = -1;
                    for (int i = 0; i < fields.Count; i++)
                    {
                        if (fields[i].IsPhoneNumber)
                        {
                            PhoneNumberFieldIndex = _details.Count;
                        }
                        // Every fetched field is marked mandatory regardless of the service data.
                        // Its placeholder is the localized prefix followed by the field's name.
                        _details.Add(new InputDetail(this)
                        {
                            FieldId = fields[i].FieldId,
                            Type = fields[i].Name,
                            IsMandatory = true,
                            Placeholder = LocalizationHelpers.GetString("BillPayments_Details_Enter") + fields[i].Name,
                            DigitType = GetDigitTypeForField(fields[i].DataType),
                            MaxLength = fields[i].MaxLength,
                            MinLength = fields[i].MinLength
                        });
                    }
                }

                // A value below 1 is treated as no phone-number field.
                if (PhoneNumberFieldIndex < 1)
                {
                    PhoneNumberFieldIndex = -1;
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                Details = null;
            }
            finally
            {
                // Runs on both success and failure.
                NavigationService.DeleteParameter("BillerDetails");
                // On success _details was assigned directly, bypassing the property setter, so the
                // change is announced here.
                RaisePropertyChanged(nameof(Details));
                DecrementBusyCounter();
                // Runs after the busy counter is decremented, because SetCanContinue reports false
                // whenever IsBusy is set.
                SetCanContinue();
            }
        }

        /// <summary>
        /// The comparison ignores case: "numeric" and "Numeric" map to Numeric, while any other
        /// value, such as "TEXT", maps to AlphaNumeric.
        /// </summary>
        private InputFieldDigitType GetDigitTypeForField(string dataType)
        {
            if (dataType.EqualsCI("NUMERIC"))
            {
                return InputFieldDigitType.Numeric;
            }
            return InputFieldDigitType.AlphaNumeric;
        }

        /// <summary>
        /// The checks run in order: busy, no Details, no validator, then each entry. The first
        /// entry that fails CheckRule ends the loop with CanContinue false. An empty Details list
        /// passes and enables continue.
        /// </summary>
        private void SetCanContinue()
        {
            if (IsBusy)
            {
                CanContinue = false;
                return;
            }

            if (Details == null)
            {
                CanContinue = false;
                return;
            }
            if (_inputDetailsValidator == null)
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
            // Expects the fields to be loaded, with _details[0] holding the nickname, and relies
            // on _country and Provider set in StartAsync. These summary entries are created with
            // no listener.
            List<InputDetail> details = new List<InputDetail> {
                new InputDetail(null)
                {
                    Name = LocalizationHelpers.GetString("BillPayments_Nickname_Placeholder"),
                     Value = _details[0].Value,
                },
                new InputDetail(null)
                {
                    Name = LocalizationHelpers.GetString("Country"),
                    Value = _country.Name
                },
                new InputDetail(null)
                {
                    Name = LocalizationHelpers.GetString("Biller"),
                    Value = Provider.Name,
                    FieldId = Provider.Id
                }
            };

            if (Details.Any())
            {
                // Starts at 1 to skip the nickname, which is already first. Each field's Type
                // becomes the Name shown on review; with two fetched fields the list holds 3 + 2 =
                // 5 entries.
                for (int i = 1; i < Details.Count; i++)
                {
                    details.Add(new InputDetail(null)
                    {
                        FieldId = Details[i].FieldId,
                        Value = Details[i].Value,
                        Name = Details[i].Type
                    });
                }
            }
            EventTracker?.Log("bill_enter_card_details_next");

            NavigationServiceParameters.Nol.IsNewNolFlow = false;
            // Stored under NavigationKey, "BillerDetail", which is the key
            // BillerReviewViewModel.StartAsync reads.
            NavigationService.AddParameter(NavigationKey, details);
            await NavigateToAsync("BillerReview", NavigationLink.Simple);
        }
    }
}
