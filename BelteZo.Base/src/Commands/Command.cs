/*
 * Wraps an optional async execute delegate and an optional async can-execute predicate as an
 * ICommand that also has awaitable entry points. The Async and NonBlockingAsync factories pass
 * their arguments through CommandBuilder into the internal constructor. Every run goes through
 * ExecuteInternalAsync, which keeps _isExecuting set while the delegate runs, so CanExecuteAsync
 * answers false in that time, and raises CanExecuteChanged when the flag is set and cleared. The
 * synchronous Execute and CanExecute adapt these async paths for ICommand callers.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;

namespace BelteZo.Base.Commands
{
    public sealed class Command : IAsyncCommand
    {
        // Public members first.

        #region factory

        private static CommandBuilder Factory()
        {
            return new CommandBuilder();
        }

        /// <summary>
        /// Any argument may be left null: a null execute makes a run only raise events, and a null
        /// canExecute lets the command run whenever it is idle.
        /// </summary>
        public static IAsyncCommand Async(
            Func<Task> execute = null,
            Func<Task<bool>> canExecute = null,
            IErrorHandler errorHandler = null)
        {
            return Factory()
                   .WithExecute(execute)
                   .CanExecute(canExecute)
                   .WithErrorHandler(errorHandler)
                   .Create();
        }

        public static IAsyncCommand NonBlockingAsync(
            Func<Task> execute = null,
            Func<Task<bool>> canExecute = null,
            IErrorHandler errorHandler = null)
        {
            return Factory()
                   .WithExecute(execute)
                   .CanExecute(canExecute)
                   .WithErrorHandler(errorHandler)
                   .Create();
        }

        #endregion

        #region events

        public event EventHandler CanExecuteChanged;

        public event EventHandler Executed;

        #endregion

        // Private members here.

        #region auto properties

        private readonly Func<Task> _execute;

        /// <summary>
        /// Busy flag set only by ExecuteInternalAsync; while it is true, CanExecuteAsync returns
        /// false without calling _canExecute.
        /// </summary>
        private bool _isExecuting;

        private Func<Task<bool>> _canExecute;

        private readonly IErrorHandler _errorHandler;

        #endregion

        // Constructor

        internal Command(
            Func<Task> execute,
            Func<Task<bool>> canExecute,
            IErrorHandler errorHandler)
        {
            _execute = execute;
            _canExecute = canExecute;
            _errorHandler = errorHandler;
        }

        // Other stuff.

        #region IAsyncCommand members

        public Task<bool> CanExecuteAsync()
        {
            if (_isExecuting)
            {
                return Task.FromResult(false);
            }

            if (_canExecute != null)
            {
                // The predicate's task is returned as is, so its result and any exception reach
                // the awaiting caller directly.
                return _canExecute();
            }

            return Task.FromResult(true);
        }

        public async Task ExecuteAsync()
        {
            // _isExecuting is tested again after the await because the predicate may complete
            // later, and another run may have set the flag in the meantime.
            if (await CanExecuteAsync() && !_isExecuting)
            {
                await ExecuteInternalAsync();
            }
            // Raised whether or not the delegate ran, so listeners re-query after a refused
            // attempt too.
            RaiseCanExecuteChanged();
        }

        public async Task ExecuteSafeAsync(IErrorHandler errorHandler)
        {
            try
            {
                await ExecuteAsync();
            }
            catch (Exception ex)
            {
                // The caught exception is rewrapped as a faulted task and handed to
                // FireAndForgetSafeAsync with the caller's handler instead of being rethrown, so
                // ExecuteSafeAsync itself completes normally.
                Task.FromException(ex).FireAndForgetSafeAsync(errorHandler, CancellationToken.None);
            }
        }

        public async Task ExecuteNonBlockingAsync()
        {
            // Runs the delegate without consulting CanExecuteAsync or the busy flag, so it can
            // start while another run is in progress.
            await ExecuteInternalAsync();
            RaiseCanExecuteChanged();
        }

        private async Task ExecuteInternalAsync()
        {
            try
            {
                // The flag is set before CanExecuteChanged is raised, so handlers that query
                // CanExecuteAsync already get false; Executed fires before the delegate starts,
                // not after it finishes.
                _isExecuting = true;
                RaiseCanExecuteChanged();
                RaiseExecuted();

                // Call assigned delegate if any.
                if (_execute != null)
                {
                    await _execute();
                }
            }
            finally
            {
                // Runs even if the delegate throws, so the command does not stay busy; the
                // exception still propagates to the caller.
                _isExecuting = false;
                RaiseCanExecuteChanged();
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region ICommand

        /// <summary>
        /// The ICommand parameter is ignored because this command takes no argument.
        /// </summary>
        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute();
        }

        void ICommand.Execute(object parameter)
        {
            Execute();
        }

        #endregion

        #region helper methods

        private void RaiseExecuted()
        {
            Executed?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        // Helper classes (not covered by Interface), if any.

        #region Command Builder

        public class CommandBuilder
        {
            private IErrorHandler   _errorHandler;
            private Func<Task>      _execute;
            private Func<Task<bool>> _canExecute;

            public CommandBuilder WithErrorHandler(IErrorHandler errorHandler)
            {
                _errorHandler = errorHandler;
                return this;
            }

            public CommandBuilder WithExecute(Func<Task> execute)
            {
                _execute = execute;
                return this;
            }

            public CommandBuilder CanExecute(Func<Task<bool>> canExecuteAsync)
            {
                _canExecute = canExecuteAsync;
                return this;
            }

            public Command Create()
            {
                // Fields that were never set are passed as null, which the command treats as
                // having no delegate.
                return new Command(_execute, _canExecute, _errorHandler);
            }
        }

        #endregion     
        
        #region overrides when the async void cannot be modified or is required to be non-async void.

        public void Execute()
        {
            // Starts ExecuteAsync and hands its task to FireAndForgetSafeAsync with the stored
            // error handler and no cancellation, so this returns without waiting for the run to
            // finish.
            ExecuteAsync().FireAndForgetSafeAsync(_errorHandler, CancellationToken.None);
        }

        public bool CanExecute()
        {
            // Unwrap flattens the Task<Task<bool>> from StartNew into Task<bool>, and
            // GetAwaiter().GetResult() blocks the calling thread until the predicate completes,
            // rethrowing its exception directly rather than as an AggregateException.
            return Task.Factory.StartNew(CanExecuteAsync).Unwrap().GetAwaiter().GetResult();
        }

        #endregion
    }
}
