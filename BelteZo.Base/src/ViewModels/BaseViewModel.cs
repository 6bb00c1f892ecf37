/*
 * Base view model that ties each screen to a navigation key and a task manager. The key is written
 * to the global NavigationServiceParameters.CurrentNavigationKey on construction, initialization,
 * start and reload. That shared value therefore names the view model most recently brought up.
 * Startup and reload work run through the task manager, which invokes them with a cancellation
 * token; CancelAllTasks, also called by Cleanup, cancels that work.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;

namespace BelteZo.Base.ViewModels
{
    public abstract class BaseViewModel : LifeCycleViewModelBase
    {
        protected readonly INavigationService NavigationService;

        public abstract string NavigationKey { get; }

        #region -- Public properties --

        public TaskManager TaskManager { get; }
        public IErrorHandler ErrorHandler { get; }
        /// <summary>
        /// Recomputed on every read from GetTitle, which returns null unless overridden.
        /// </summary>
        public string Title => GetTitle();

        #endregion

        #region -- Constructor --

        protected BaseViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
        {
            TaskManager = taskManagerFactory.Get();
            // Exposes the task manager's own error handler rather than a separate one.
            ErrorHandler = TaskManager.ErrorHandler;

            NavigationService = navigationService;
            // NavigationKey is read inside the base constructor, before any derived constructor
            // body has run. An override must not depend on fields the derived constructor sets.
            NavigationServiceParameters.CurrentNavigationKey = NavigationKey;
        }

        #endregion

        #region -- Public methods --

        /// <summary>
        ///     Returns the default <see cref="IsBusy" /> value
        /// </summary>
        public virtual Task<bool> DefaultCanExecuteAsync() =>
            Task.FromResult(!IsBusy);

        /// <summary>
        ///     Returns the default <see cref="Generic" /> result value
        /// </summary>
        public virtual Task<bool> DefaultCanExecuteAsync<T>(T parameter) =>
            DefaultCanExecuteAsync();

        public Task ReloadAsync()
        {
            // Reclaims the global key before ExecuteReloadAsync runs, so reloading a screen that
            // already exists restores its key.
            NavigationServiceParameters.CurrentNavigationKey = NavigationKey;
            return TaskManager.ExecuteWithCancellationToken(ExecuteReloadAsync);
        }

        public void CancelAllTasks() =>
            TaskManager.CancelAllTasks();

        #endregion

        #region -- Overrides --

        public override void Cleanup()
        {
            // Task-manager work is cancelled before the base cleanup runs.
            CancelAllTasks();

            base.Cleanup();
        }

        /// <summary>
        /// Sealed, so each derived view model sets its key and runs its startup through StartAsync
        /// under the task manager; put initialization in StartAsync.
        /// </summary>
        protected sealed override async Task InitializeAsync()
        {
            NavigationServiceParameters.CurrentNavigationKey = NavigationKey;
            await TaskManager.ExecuteWithCancellationToken(StartAsync);
        }

        #endregion

        #region -- Methods to be implemented --

        /// <summary>
        ///     Called when the child ViewModel is instantiated
        /// </summary>
        protected virtual Task StartAsync(CancellationToken cancellationToken)
        {
            // An override that skips base still has the key set, because InitializeAsync assigns
            // it before calling StartAsync.
            NavigationServiceParameters.CurrentNavigationKey = NavigationKey;
            return Task.CompletedTask;
        }

        /// <summary>
        ///     Called when the child ViewModel is reloaded
        /// </summary>
        protected virtual Task ExecuteReloadAsync(CancellationToken cancellationToken)
        {
            NavigationServiceParameters.CurrentNavigationKey = NavigationKey;
            return Task.CompletedTask;
        }

        #endregion

        #region -- Protected methods --

        protected virtual string? GetTitle() => null;

        protected virtual async Task NavigateToAsync(string destinationKey,
                                                     NavigationLink navigationLink = NavigationLink.Simple)
        {
            // Skipped when either key is blank or the destination equals the current key. For
            // example, from "Home" a call with "Home" does nothing, while "Settings" is passed on
            // with "Home" as the source.
            if (string.IsNullOrWhiteSpace(destinationKey) ||
                string.IsNullOrWhiteSpace(NavigationKey) ||
                NavigationKey == destinationKey)
                return;

            await NavigationService.NavigateToAsync(NavigationKey,
                                                    destinationKey,
                                                    navigationLink);
        }

        #endregion
    }
}
