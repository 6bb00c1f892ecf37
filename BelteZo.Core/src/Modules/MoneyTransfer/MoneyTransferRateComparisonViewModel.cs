/*
 * Builds a side-by-side comparison of a DraraRix transfer and an exchange house transfer from one
 * service call made when the screen starts. Each side becomes a dictionary from localized label to
 * display text for the amount received, rate, fee and total. SavingAmount holds the exchange house
 * total minus the DraraRix total in whole units. The dictionaries are filled in place, so change
 * notifications are raised by hand once loading ends.
 */
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using System.Threading.Tasks;
using System;
using System.Threading;
using BelteZo.Base.ViewModels;
using BelteZo.Base.Utilities;
using BelteZo.Models;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferRateComparisonViewModel : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;
        /// <summary>
        /// Created empty in the constructor and only appended to, so bindings see an empty table
        /// until loading completes.
        /// </summary>
        private Dictionary<string, string> _moneyTransferDraraRixRatesDetails;
        private Dictionary<string, string> _moneyTransferExchangeHouseRatesDetails;
        private decimal _savingAmount;

        public override string NavigationKey => "MoneyTransferRateComparison";
        public Dictionary<string, string> MoneyTransferDraraRixRatesDetails
        {
            get => _moneyTransferDraraRixRatesDetails;
            private set => Set(ref _moneyTransferDraraRixRatesDetails, value);
        }

        public Dictionary<string, string> MoneyTransferExchangeHouseRatesDetails
        {
            get => _moneyTransferExchangeHouseRatesDetails;
            private set => Set(ref _moneyTransferExchangeHouseRatesDetails, value);
        }

        public decimal SavingAmount
        {
            get => _savingAmount;
            private set => Set(ref _savingAmount, value);
        }

        public MoneyTransferRateComparisonViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMoneyTransferService moneyTransferService) 
            : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _moneyTransferDraraRixRatesDetails = new Dictionary<string, string>();
            _moneyTransferExchangeHouseRatesDetails = new Dictionary<string, string>();
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await GetRatesComparisonDetailsAsync(cancellationToken);
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
        }

        private async Task GetRatesComparisonDetailsAsync(CancellationToken cancellationToken)
        {

            try
            {
                IncrementBusyCounter();
                var RatesComparisonDetails = await _moneyTransferService.GetMoneyTransferRateComparisonDetailsAsync(cancellationToken);
                // All three parts must be present, or both tables stay empty and SavingAmount
                // stays 0.
                if (RatesComparisonDetails != null && RatesComparisonDetails.DraraRixDetails != null && RatesComparisonDetails.ExchangeHouseDetails != null)
                {
                    // The "n0" format gives group separators and no decimals in the current
                    // culture, so 12345.6 becomes "12,346" under an English culture.
                    string receiveAmount = string.Format("{0:n0}", RatesComparisonDetails.DraraRixDetails.ReceiveAmount);
                    string countryCurrency = TryGetCurrencySymbol(RatesComparisonDetails.DraraRixDetails.CountryCurrency);
                    // Keys are localized labels, with the country name filled into the
                    // MT_RateComparison_GetInText template. Dictionary.Add throws on a key already
                    // present, and the catch logs it, keeping the entries added before it.
                    _moneyTransferDraraRixRatesDetails.Add(string.Format(LocalizationHelpers.GetString("MT_RateComparison_GetInText"), RatesComparisonDetails.DraraRixDetails.CountryName), countryCurrency + " " + receiveAmount);
                    _moneyTransferDraraRixRatesDetails.Add(LocalizationHelpers.GetString("Rate"), RatesComparisonDetails.DraraRixDetails.Rate.ToString());
                    // For a fractional value, Convert.ToInt32 rounds to the nearest whole number
                    // with halves going to even, so a fee of 10.5 shows as "AED 10" and 11.5 as
                    // "AED 12".
                    _moneyTransferDraraRixRatesDetails.Add(LocalizationHelpers.GetString("Fee"), "AED " + Convert.ToInt32(RatesComparisonDetails.DraraRixDetails.TransferFee).ToString());
                    _moneyTransferDraraRixRatesDetails.Add(LocalizationHelpers.GetString("MT_RateComparison_TotalText"), "AED " + Convert.ToInt32(RatesComparisonDetails.DraraRixDetails.Total).ToString());
                    countryCurrency = TryGetCurrencySymbol(RatesComparisonDetails.ExchangeHouseDetails.CountryCurrency);
                    receiveAmount = string.Format("{0:n0}", RatesComparisonDetails.ExchangeHouseDetails.ReceiveAmount);
                    _moneyTransferExchangeHouseRatesDetails.Add(string.Format(LocalizationHelpers.GetString("MT_RateComparison_GetInText"), RatesComparisonDetails.ExchangeHouseDetails.CountryName), countryCurrency +" "+ receiveAmount);
                    _moneyTransferExchangeHouseRatesDetails.Add(LocalizationHelpers.GetString("Rate"), RatesComparisonDetails.ExchangeHouseDetails.Rate.ToString());
                    _moneyTransferExchangeHouseRatesDetails.Add(LocalizationHelpers.GetString("Fee"), "AED " + Convert.ToInt32(RatesComparisonDetails.ExchangeHouseDetails.TransferFee).ToString());
                    _moneyTransferExchangeHouseRatesDetails.Add(LocalizationHelpers.GetString("MT_RateComparison_TotalText"),"AED "+ Convert.ToInt32(RatesComparisonDetails.ExchangeHouseDetails.Total).ToString());
                    // Both totals are rounded before subtracting, so totals of 1040.4 and 1010.6
                    // become 1040 and 1011, giving a saving of 29. This writes the field, so Set
                    // raises nothing here.
                    _savingAmount = Convert.ToInt32(RatesComparisonDetails.ExchangeHouseDetails.Total) - Convert.ToInt32(RatesComparisonDetails.DraraRixDetails.Total);
                }
            }
            catch (Exception ee)
            {
                await EventTracker?.ErrorAsync(ee);
            }
            finally
            {
                DecrementBusyCounter();

                // In-place Add calls and the direct field write send no notification, so these
                // fire here, also after an error or an incomplete response.
                RaisePropertyChanged(nameof(MoneyTransferDraraRixRatesDetails));
                RaisePropertyChanged(nameof(MoneyTransferExchangeHouseRatesDetails));
                RaisePropertyChanged(nameof(SavingAmount));
            }
        }

        /// <summary>
        /// Scans every specific culture, keeps the regions whose ISO currency code matches and
        /// returns the first one's local symbol, or null when none match. A null result
        /// concatenates as empty, leaving the amount with a leading space.
        /// </summary>
        private string TryGetCurrencySymbol(string ISOCurrencySymbol)
        {
            return CultureInfo.GetCultures(CultureTypes.AllCultures)
            .Where(c => !c.IsNeutralCulture)
            .Select(culture => {
                try
                {
                    // RegionInfo rejects some culture names by throwing, and those are mapped to
                    // null and filtered out below.
                    return new RegionInfo(culture.Name);
                }
                catch
                {
                    return null;
                }
            })
            .Where(ri => ri != null && ri.ISOCurrencySymbol == ISOCurrencySymbol)
            .Select(ri => ri.CurrencySymbol).FirstOrDefault();
        }
    }
}
