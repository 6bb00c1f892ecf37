/*
 * Gives screen view models their init, back, continue and resume-to commands, and sends every
 * navigation through an override that logs menu-click events and resets shared navigation state.
 * Navigating to a root destination clears the wizard and country-selection parameters and forces
 * root navigation. Leaving the deep-linked screen clears the deep-link marker, and going back from
 * that screen lands on Dashboard instead of the previous page. Subclasses override
 * ExecuteContinueCommandAsync and ExecuteGoBackCommandAsync, and they can wrap work in
 * RunSafeAsync for a shared error and cleanup pattern.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Commands;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Models;
using BelteZo.Models.Navigation;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Base.ViewModels
{
    public abstract class ViewModelBase : BaseViewModel, ICoreViewModelBase
    {
        private bool _canContinue;

        /// <summary>
        /// The setter is protected, so only subclasses decide when continuing is allowed.
        /// </summary>
        public virtual bool CanContinue
        {
            get => _canContinue;
            protected set => Set(ref _canContinue, value);
        }

        public IEventTrackingManager EventTracker { get; }
        public IAsyncCommand InitializeAsyncCommand { get; }
        public IAsyncCommand GoBackAsyncCommand { get; }
        public IAsyncCommand ContinueAsyncCommand { get; }
        public IAsyncCommand<string> ResumeToAsyncCommand { get; }

        protected ViewModelBase(ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            // The tracker comes from the global container rather than the constructor, so
            // subclasses get it without adding a constructor parameter.
            EventTracker = Container.Current.Resolve<IEventTrackingManager>();
            InitializeAsyncCommand = Command.Async(InitializeAsync);
            GoBackAsyncCommand = Command.Async(ExecuteGoBackCommandAsync);
            ContinueAsyncCommand = Command.Async(ExecuteContinueCommandAsync);
            ResumeToAsyncCommand = Command<string>.Async(ExecuteResumeToCommandAsync);
        }

        /// <summary>
        /// A root destination resets the wizard and country-selection state and forces root
        /// navigation, even if the caller asked for Simple.
        /// </summary>
        protected override async Task NavigateToAsync(string destinationKey, NavigationLink navigationLink = NavigationLink.Simple)
        {
            // Tracking runs first, with the current screen's key as the origin, so navigating to
            // the screen already shown logs nothing.
            TrackMainMenuItemClick(destinationKey, NavigationKey);

            if (IsRootNavigationKey(destinationKey))
            {
                NavigationServiceParameters.WizardFlow = string.Empty;
                NavigationServiceParameters.WizardFlowOld = string.Empty;
                NavigationServiceParameters.SelectCountryTransferType = string.Empty;
                NavigationServiceParameters.CountrySelectionOrigin = string.Empty;
                NavigationService.DeleteParameter("SelectCountryDismissModalDestination");

                navigationLink = NavigationLink.Root;
            }

            // Applies to every destination: once the deep-linked screen is left, it no longer
            // counts as deep-linked, and a later back press uses normal back navigation.
            if (StringsHelpers.EqualsCI(NavigationKey, NavigationServiceParameters.DeepLinkedNavigationKey))
                NavigationServiceParameters.DeepLinkedNavigationKey = string.Empty;

            await base.NavigateToAsync(destinationKey, navigationLink);
        }

        protected virtual Task ExecuteContinueCommandAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        /// <summary>
        /// Runs the action, hands any failure to onError and always runs onFinally. A cancellation
        /// of the given token (the screen's tasks were cancelled) is not a failure.
        /// </summary>
        protected async Task RunSafeAsync(Func<Task> action, Func<Exception, Task> onError, Action onFinally, CancellationToken cancellationToken)
        {
            try
            {
                // An OperationCanceledException thrown while the token is not cancelled goes to
                // onError like any other failure.
                await action();
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
            }
            catch (Exception ex)
            {
                await onError(ex);
            }
            finally
            {
                // onFinally may be null. It runs after success, after a swallowed cancellation, or
                // after onError, and it also runs if onError itself throws.
                onFinally?.Invoke();
            }
        }

        protected virtual Task ExecuteGoBackCommandAsync()
        {
            // From the deep-linked screen, the marker is cleared and Dashboard is reached through
            // NavigateToAsync, so its tracking and reset logic run as for any other navigation.
            if (StringsHelpers.EqualsCI(NavigationKey, NavigationServiceParameters.DeepLinkedNavigationKey))
            {
                NavigationServiceParameters.DeepLinkedNavigationKey = string.Empty;
                return NavigateToAsync("Dashboard");
            }

            return NavigationService.NavigateBackAsync();
        }

        void TrackMainMenuItemClick(string destinationKey, string originKey)
        {
            // Same origin and destination log nothing. The first two checks compare
            // case-insensitively and the last three use exact ==, so a differently cased key skips
            // those three events.
            if (StringsHelpers.EqualsCI(originKey, destinationKey)) return;
            if (StringsHelpers.EqualsCI(destinationKey, NavigationKeys.MobileRechargeMain)) EventTracker?.Log("v2_dashboard_nav_recharge", null);
            if (StringsHelpers.EqualsCI(destinationKey, NavigationKeys.MoneyTransferMain))
            {
                // The transfer event carries the marketing platform name from Globals; the other
                // events carry no details.
                var accountDetails = new Dictionary<string, string> { { "MarketingPlatformName", Globals.MarketingPlatformName } };
                EventTracker?.Log("v2_dashboard_nav_transfer", accountDetails);
            }

            if (destinationKey == NavigationKeys.Loan) EventTracker.Log("navbar_loan", null);
            if (destinationKey == NavigationKeys.EWA.EWAEligibilityCheck) EventTracker.Log("midnavbar_EWA", null);
            if (destinationKey == NavigationKeys.BillPaymentsMain) EventTracker.Log("icon_bills", null);
        }

        /// <summary>
        /// Null or blank keys are never root; otherwise only the seven listed keys, compared
        /// exactly, count as root.
        /// </summary>
        bool IsRootNavigationKey(string destinationKey) => !string.IsNullOrWhiteSpace(destinationKey) && (destinationKey == NavigationKeys.Dashboard || destinationKey == NavigationKeys.MobileRechargeMain || destinationKey == NavigationKeys.MoneyTransferMain || destinationKey == NavigationKeys.Loan || destinationKey == NavigationKeys.BillPaymentsMain || destinationKey == NavigationKeys.DirectTransferMain || destinationKey == NavigationKeys.IntroductivePage);

        /// <summary>
        /// Runs the token-taking virtual overload through TaskManager.ExecuteWithCancellationToken,
        /// which supplies its token. Subclasses override that overload, not this one.
        /// </summary>
        Task ExecuteContinueCommandAsync() => TaskManager.ExecuteWithCancellationToken(ExecuteContinueCommandAsync);

        /// <summary>
        /// Resume always asks for a Simple link, but NavigateToAsync still changes it to Root for a
        /// root key.
        /// </summary>
        async Task ExecuteResumeToCommandAsync(string resumeToNavigationKey) => await NavigateToAsync(resumeToNavigationKey, NavigationLink.Simple);
    }
}
