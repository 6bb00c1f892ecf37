/*
 * Ends the EWA flow by sending the user to the money transfer main screen with the beneficiaries
 * tab already chosen, whether they press Done or go back. The busy-counter overrides tie
 * CanContinue to IsBusy. The shared navigation helper raises the counter on entry and lowers it in
 * finally, so the Done button stays off while navigation runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.InAppRating;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.EWA
{
    public class EWACongratulationsViewModel : ViewModelBase
    {
        #region Private storage
        private readonly IInAppRatingService _ratingService;
        #endregion

        #region Instantiation
        public EWACongratulationsViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IInAppRatingService ratingService)
            : base(taskManagerFactory, navigationService)
        {
            _ratingService = ratingService;
        }
        #endregion

        #region Properties
        public override string NavigationKey => "EWACongratulations";
        #endregion

        #region Public Properties
        /// <summary>
        /// Set back to true on every start; the setter is private, so only this class changes it.
        /// </summary>
        public bool IsShowingFirstInstallment { get; private set; } = true;
        #endregion

        #region Events handlers
        /// <summary>
        /// Disables the "Done" button until all async operations are completed
        /// </summary>
        protected override void IncrementBusyCounter()
        {
            base.IncrementBusyCounter();
            // CanContinue is recomputed after the base call has changed the counter, so it
            // reflects the new IsBusy; nested increments keep it false until the last matching
            // decrement.
            CanContinue = !IsBusy;
        }

        /// <summary>
        /// Re-enables the "Done" button once all async operations are completed
        /// </summary>
        protected override void DecrementBusyCounter()
        {
            base.DecrementBusyCounter();
            CanContinue = !IsBusy;
        }

        protected sealed override string GetTitle() => LocalizationHelpers.GetString("EWA");

        /// <summary>
        /// Back takes the same route as Done but does not log the success event, and it runs
        /// through the task manager, which supplies the cancellation token.
        /// </summary>
        protected sealed override Task ExecuteGoBackCommandAsync() =>
            TaskManager.ExecuteWithCancellationToken(cancellationToken => NavigateToMoneyTransferBeneficiariesAsync(cancellationToken));

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            IsShowingFirstInstallment = true;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("EWA_success_sendmoneyhome");
            await NavigateToMoneyTransferBeneficiariesAsync(cancellationToken);
        }
        #endregion

        #region Private helpers.
        private async Task NavigateToMoneyTransferBeneficiariesAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                // The tab is chosen before navigating so it is already set when MoneyTransferMain
                // opens as the new root.
                NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
                await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
            }
            catch (Exception ex)
            {
                // On failure the error is logged and the same navigation is tried once more; if
                // that also throws, the exception leaves this method, and finally still balances
                // the busy counter.
                await EventTracker.ErrorAsync(ex);

                NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
                await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
        #endregion
    }
}
