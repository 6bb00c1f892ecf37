/*
 * Lets the user choose between an international transfer and a direct transfer, and shows the
 * country tied to the user's nationality. On start it reads the cached user profile and the
 * transfer country list, matches the nationality to a country, and fills the country code and
 * name. Each command logs an event, stores the chosen destination in a shared static parameter,
 * then navigates to its main page as the new root.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferSelectOptionViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IMoneyTransferService _moneyTransferService;

        /// <summary>
        ///     국제 송금을 선택했을 때, 실행되는 명령
        /// </summary>
        public IAsyncCommand SelectInternationalTransferAsyncCommand { get; }

        /// <summary>
        ///     C3Pay로 전송을 선택했을 때, 실행되는 명령
        /// </summary>
        public IAsyncCommand SelectDraraRixToDraraRixTransferAsyncCommand { get; }

        /// <summary>
        /// Two-letter code of the country whose Code3 matches the user's nationality, or "IN" when
        /// no match is found.
        /// </summary>
        public string CountryCode2 { get; set; }

        /// <summary>
        /// Only this property raises a change notification, and StartAsync raises it in its finally
        /// block so bindings refresh even when loading fails.
        /// </summary>
        public string CountryName { get; set; }

        #region Overrides of ViewModelBase

        public override string NavigationKey => "MoneyTransferSelectOption";

        #endregion

        public MoneyTransferSelectOptionViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService,
            IMoneyTransferService moneyTransferService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _moneyTransferService = moneyTransferService;

            SelectInternationalTransferAsyncCommand = Command.Async(ExecuteSelectInternationalTransferCommandAsync);
            SelectDraraRixToDraraRixTransferAsyncCommand = Command.Async(ExecuteSelectDraraRixToDraraRixTransferCommandAsync);
        }

        #region Overrides of ViewModelBase

        /// <summary>
        /// Going back replaces the stack with Dashboard as root rather than popping to the previous
        /// page.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            return NavigateToAsync("Dashboard", NavigationLink.Root);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                await base.StartAsync(cancellationToken);

                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                var countries = await _moneyTransferService.GetMoneyTransferCountriesAsync(cancellationToken);
                // A null country list, a null profile or no match leaves myCountry null. For
                // example, a nationality that matches no Code3 yields CountryCode2 "IN" and a name
                // looked up by the helper for "IN".
                var myCountry = countries?.FirstOrDefault(c => c.Code3 == userProfile?.Nationality);

                CountryCode2 = myCountry?.Code2 ?? "IN";
                CountryName = myCountry?.Name ?? Core.Helpers.StringsHelpers.GetCountryNameFromCountryCode(CountryCode2);
            }
            catch (Exception exception)
            {
                // On failure the country properties keep their earlier values, which are null on a
                // first start.
                await ErrorHandler.HandleErrorAsync(exception, cancellationToken);
            }
            finally
            {
                RaisePropertyChanged(nameof(CountryName));
            }
        }

        #endregion

        #region Execute Commands

        private async Task ExecuteSelectInternationalTransferCommandAsync()
        {
            EventTracker?.Log("dashboard_inter_intlmoney");
            // The destination must be stored before navigating, because the next page is handed no
            // parameter and must read this shared static value.
            global::BelteZo.Models.NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.International;
            await NavigateToAsync(
                "MoneyTransferMain",
                NavigationLink.Root);
        }

        private async Task ExecuteSelectDraraRixToDraraRixTransferCommandAsync()
        {
            EventTracker?.Log("dashboard_inter_drararix2c3pay");
            // Same sequence as the international command, with the C3ToC3 destination and
            // DirectTransferMain as the root.
            global::BelteZo.Models.NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.C3ToC3;
            await NavigateToAsync(
                "DirectTransferMain",
                NavigationLink.Root);
        }

        #endregion
    }
}
