/*
 * Loads one bill payment transaction by id and turns it into a status, two label-to-text
 * dictionaries for display, and an optional reason. StartAsync reads the id from navigation
 * parameters, falling back to the Nol recharge id. It fetches the detail from the bill payments
 * service and fills the dictionaries under localized labels, raising a change notification by hand
 * once each is built. Going back either dismisses to a named navigation source, or picks a top tab
 * from a remote flag before the base back navigation runs. Cleanup clears the loaded state.
 */
using System.Collections.Generic;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.BillPayments
{
    public class PaymentDetailViewModel : ViewModelBase
    {
        private readonly IBillPaymentsService _paymentService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private string _status;
        /// <summary>
        /// Keys are localized labels, or field names with ": " appended, and values are the display
        /// text; both dictionaries stay null until a detail has been loaded.
        /// </summary>
        private Dictionary<string, string> _paymentDetails;
        private Dictionary<string, string> _billerDetails;
        private string _reason;

        protected override string GetTitle() => LocalizationHelpers.GetString("BillPayments_BillStatus");


        public string Status
        {
            get => _status;
            set => Set(ref _status, value);
        }

        public Dictionary<string, string> PaymentDetails
        {
            get => _paymentDetails;
            private set => Set(ref _paymentDetails, value);
        }

        public Dictionary<string, string> BillerDetails
        {
            get => _billerDetails;
            private set => Set(ref _billerDetails, value);
        }

        public string Reason
        {
            get => _reason;
            private set => Set(ref _reason, value);
        }

        public override string NavigationKey { get; } = "PaymentDetail";


        public PaymentDetailViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IBillPaymentsService paymentService, IRemoteConfigurationService remoteConfigurationService)
        :base(taskManagerFactory, navigationService)
        {
            _paymentService = paymentService;
            _remoteConfigurationService = remoteConfigurationService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            try
            {
                // Paired with DecrementBusyCounter in the finally block, so the busy count returns
                // to its prior level on early return, success or error.
                IncrementBusyCounter();

                string paymentId = NavigationService.GetParameter("BillPayments_PaymentId");

                // The bill payment parameter wins; the Nol recharge id is used only when that
                // parameter is null, empty or whitespace.
                if (string.IsNullOrWhiteSpace(paymentId))
                {
                    paymentId = NavigationServiceParameters.NolRechargePaymentId;
                }

                if (string.IsNullOrWhiteSpace(paymentId))
                {
                    // With no usable id from either source, nothing is fetched and the properties
                    // keep their previous values; the finally block still runs.
                    return;
                }

                var paymentDetail = await _paymentService.GetBillPaymentTransactionDetailsAsync(paymentId, cancellationToken);

                // A null result leaves Status, both dictionaries and Reason unchanged.
                if (paymentDetail != null)
                {
                    Status = paymentDetail.Status;

                    // The backing field is assigned directly, so no notification fires while
                    // entries are still being added; the single RaisePropertyChanged after the
                    // amounts tells the view once the dictionary is complete.
                    _paymentDetails = new Dictionary<string, string>();
                    
                    if (paymentDetail.PaymentDate != null)
                    { 
                        // The date is formatted as a two-digit day, the full month name and a
                        // four-digit year.
                        _paymentDetails.SetValueForKey(LocalizationHelpers.GetString("BillPayments_Details_Date"),
                            $"{paymentDetail.PaymentDate:dd MMMM yyyy}");
                    }

                    // Amounts that are null, zero or negative are left out; for example, a fee of
                    // 0 adds no Fee row while Amount and Total can still appear.
                    if (paymentDetail.ToBePaidAmount != null && paymentDetail.ToBePaidAmount.Amount > 0)
                    {
                        _paymentDetails.SetValueForKey(LocalizationHelpers.GetString("BillPayments_Details_Amount"),
                            paymentDetail.ToBePaidAmount.GetFormattedAmountWithDecimalsAndCurrency());
                    }

                    if (paymentDetail.FeeAmount != null && paymentDetail.FeeAmount.Amount > 0)
                    {
                        _paymentDetails.SetValueForKey(LocalizationHelpers.GetString("BillPayments_Details_Fee"),
                            paymentDetail.FeeAmount.GetFormattedAmountWithDecimalsAndCurrency());
                    }

                    if (paymentDetail.TotalAmount != null && paymentDetail.TotalAmount.Amount > 0)
                    {
                        _paymentDetails.SetValueForKey(LocalizationHelpers.GetString("BillPayments_Details_Total"),
                            paymentDetail.TotalAmount.GetFormattedAmountWithDecimalsAndCurrency());
                    }

                    RaisePropertyChanged(nameof(PaymentDetails));

                    // Built the same way as the payment dictionary: the backing field is filled
                    // silently and announced once the fields have been added.
                    _billerDetails = new Dictionary<string, string>();

                    if (!string.IsNullOrWhiteSpace(paymentDetail.ProviderDetail?.NickName))
                    {
                        _billerDetails.SetValueForKey(LocalizationHelpers.GetString("BillPayments_Details_Name"),
                            paymentDetail.ProviderDetail?.NickName);
                    }

                    if (!string.IsNullOrWhiteSpace(paymentDetail.ProviderDetail?.Category))
                    {
                        _billerDetails.SetValueForKey(LocalizationHelpers.GetString("BillPayments_Details_Category"),
                            paymentDetail.ProviderDetail?.Category);
                    }

                    if (!string.IsNullOrWhiteSpace(paymentDetail.ProviderDetail?.ProviderName))
                    {
                        _billerDetails.SetValueForKey(LocalizationHelpers.GetString("BillPayments_Details_Biller"),
                            paymentDetail.ProviderDetail?.ProviderName);
                    }

                    // If ProviderDetail or Fields is null, the lifted comparison with 0 is false
                    // and the loop is skipped.
                    if (paymentDetail.ProviderDetail?.Fields?.Count > 0)
                    {
                        foreach (var field in paymentDetail.ProviderDetail?.Fields)
                        {
                            if (field.Value != null)
                            {
                                // Each field with a non-null value adds a row keyed by its name
                                // plus ": "; null values are skipped, while empty strings still
                                // produce a row.
                                _billerDetails.SetValueForKey(field.Name + ": ", field.Value);
                            }
                        }
                    }

                    RaisePropertyChanged(nameof(BillerDetails));

                    // Reason is set only for non-blank text, so a blank reason does not clear a
                    // value set earlier.
                    if (!string.IsNullOrWhiteSpace(paymentDetail.Reason))
                    {
                        Reason = paymentDetail.Reason;
                    }
                }
            }
            catch (System.Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            string navigationSource =
                NavigationService.GetParameter("BillPaymentsDetail_NavigationSource");

            // When a source key was passed, the page dismisses to that key, and both the tab
            // selection and the base back navigation are skipped.
            if (!string.IsNullOrWhiteSpace(navigationSource))
            {
                await NavigateToAsync(navigationSource, NavigationLink.Dismiss);
            }
            else
            {
                // The remote flag defaults to false, so when the setting is unavailable the Bill
                // Payments top tab is set rather than the Nol one. The true passed to GetKey is
                // shouldEncode.
                var enableNolBottomNavKey = FirebaseRemoteConfiguration.GetKey("enable_nol_bottom_nav",
                    true);

                // The tab is written to shared navigation parameters first, so the value is
                // already in place when the base back navigation runs.
                if (await _remoteConfigurationService.GetBooleanAsync(enableNolBottomNavKey))
                {
                    NavigationServiceParameters.Nol.SelectedTopTab = NolRechargeMainTabs.Status;
                }
                else
                {
                    NavigationServiceParameters.BillPayments.SelectedTopTab = BillPaymentsMainTabs.BillStatus;
                }
                
                await base.ExecuteGoBackCommandAsync();
            }
        }

        public override void Cleanup()
        {
            // Writes the backing fields directly, so no change notifications are raised. Status
            // becomes an empty string rather than null, and Reason is not reset.
            _status = string.Empty;
            _billerDetails = null;
            _paymentDetails = null;

            base.Cleanup();
        }
    }
}
