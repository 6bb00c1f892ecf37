/*
 * Same command model as the parameterless Command, except that the execute delegate, the
 * can-execute predicate and the Executed event all receive a value of type T. The Async factory
 * builds instances through the nested CommandBuilder. ExecuteInternalAsync sets the busy flag,
 * raises CanExecuteChanged and Executed, awaits the delegate, then clears the flag in a finally
 * block; CanExecuteAsync returns false while that flag is set. Object-typed ICommand calls cast
 * their argument to T and forward to the synchronous overloads, which wrap the async methods.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;

namespace BelteZo.Base.Commands
{
    public class Command<T> : IAsyncCommand<T>
    {
        // Public members first.

        #region factory

        private static CommandBuilder Factory()
        {
            return new CommandBuilder();
        }

        public static IAsyncCommand<T> Async(
            Func<T, Task> execute = null,
            Func<T, Task<bool>> canExecute = null,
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
        /// <summary>
        /// Carries the command parameter as its event argument and is raised just before the
        /// execute delegate is awaited.
        /// </summary>
        public event EventHandler<T> Executed;

        #endregion

        // Private members here.

        #region auto properties

        private readonly Func<T, Task> _execute;

        /// <summary>
        /// One busy flag shared by all parameters; it is set and cleared only in
        /// ExecuteInternalAsync.
        /// </summary>
        private bool _isExecuting;

        private Func<T, Task<bool>> _canExecute;

        private readonly IErrorHandler _errorHandler;

        #endregion

        // Constructor

        internal Command(
            Func<T, Task> execute,
            Func<T, Task<bool>> canExecute,
            IErrorHandler errorHandler)
        {
            _execute = execute;
            _canExecute = canExecute;
            _errorHandler = errorHandler;
        }

        // Other stuff.

        #region IAsyncCommand members

        public Task<bool> CanExecuteAsync(T parameter)
        {
            // Because the flag is not per parameter, a run with one value makes CanExecuteAsync
            // false for every other value until it ends.
            if (_isExecuting)
            {
                return Task.FromResult(false);
            }

            if (_canExecute != null)
            {
                return _canExecute?.Invoke(parameter);
            }

            return Task.FromResult(true);
        }

        public async Task ExecuteAsync(T parameter)
        {
            // The busy flag is checked again after awaiting the predicate, since another run may
            // have started while it was pending.
            if (await CanExecuteAsync(parameter) && !_isExecuting)
            {
                await ExecuteInternalAsync(parameter);
            }
        }

        public async Task ExecuteNonBlockingAsync(T parameter)
        {
            // Skips the can-execute check and the busy flag, so overlapping runs are possible
            // through this path.
            await ExecuteInternalAsync(parameter);
            RaiseCanExecuteChanged();
        }

        private async Task ExecuteInternalAsync(T parameter)
        {
            try
            {
                // Setting the flag before raising CanExecuteChanged means handlers that re-query
                // already see false.
                _isExecuting = true;
                RaiseCanExecuteChanged();
                RaiseExecuted(parameter);
                if (_execute != null)
                {
                    await _execute(parameter);
                }
            }
            finally
            {
                // Runs even when the delegate throws, so the flag is cleared and listeners are
                // told; the exception still reaches the caller.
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

        public bool CanExecute(object parameter)
        {
            // The cast throws InvalidCastException when the parameter is not a T; a null parameter
            // passes only when T is a reference or nullable type.
            return CanExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            Execute((T)parameter);
        }

        #endregion

        #region helper methods

        private void RaiseExecuted(T parameter)
        {
            Executed?.Invoke(this, parameter);
        }

        #endregion

        // Helper classes (not covered by Interface), if any.

        #region Command Builder

        public class CommandBuilder
        {
            private Func<T, Task>       _execute;
            private Func<T, Task<bool>> _canExecute;
            private IErrorHandler       _errorHandler;

            public CommandBuilder WithErrorHandler(IErrorHandler errorHandler)
            {
                _errorHandler = errorHandler;
                return this;
            }

            public CommandBuilder WithExecute(Func<T, Task> executeAsync)
            {
                _execute = executeAsync;
                return this;
            }

            public CommandBuilder CanExecute(Func<T, Task<bool>> canExecuteAsync)
            {
                _canExecute = canExecuteAsync;
                return this;
            }

            public Command<T> Create()
            {
                // Any field left unset is passed as null, meaning no delegate or handler.
                return new Command<T>(_execute, _canExecute, _errorHandler);
            }
        }

        #endregion    
        
        #region overrides cuz async void can't be written or modified.
        public void Execute(T parameter)
        {
            // Returns at once; the run's task goes to FireAndForgetSafeAsync with the stored
            // handler and no cancellation.
            ExecuteAsync(parameter).FireAndForgetSafeAsync(_errorHandler, CancellationToken.None);
        }

        public bool CanExecute(T parameter)
        {
            // The lambda captures parameter because StartNew takes a parameterless function; the
            // caller then blocks until the unwrapped Task<bool> completes.
            return Task.Factory.StartNew(() => CanExecuteAsync(parameter)).Unwrap().GetAwaiter().GetResult();
        }

        #endregion
    }
}
