/*
 * Gives view models a start-once life cycle. A busy counter above zero marks initialisation or
 * other work as running. Start launches InitializeAsync without awaiting it. IsBusy and
 * can-execute changes are raised on each counter move.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;

namespace BelteZo.Base.ViewModels
{
    public abstract class LifeCycleViewModelBase : ObservableObject, ILifeCycleViewModelBase
    {
        private int _busyCounter;

        protected abstract Task InitializeAsync();

        #region - Properties -
        public bool IsBusy
        {
            get => _busyCounter != 0;
        }
        #endregion

        protected LifeCycleViewModelBase() { }

        /// <summary>
        /// Starts the ViewModel and its dependencies
        /// </summary>
        public void Start()
        {
            // Also checked in StartAsync; while busy, repeated Start calls do nothing.
            if (IsBusy)
            {
                return;
            }
            // No error handler is passed, so an exception from InitializeAsync is swallowed.
            StartAsync().FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Sets all autoproperties to its default
        /// </summary>
        public virtual void Cleanup()
        {
            _busyCounter = 0;
        }

        protected virtual void IncrementBusyCounter()
        {
            System.Threading.Interlocked.Increment(ref _busyCounter);
            RaisePropertyChanged(nameof(IsBusy));
            RaiseCanExecuteChanged();
        }

        protected virtual void DecrementBusyCounter()
        {
            // The compare-and-swap loop stops the counter from going below zero: with the counter
            // at 0 it stays 0, and with it at 2 it becomes 1 even under concurrent calls.
            int current;
            do
            {
                current = Volatile.Read(ref _busyCounter);
                if (current <= 0)
                {
                    break;
                }
            }
            while (System.Threading.Interlocked.CompareExchange(ref _busyCounter, current - 1, current) != current);
            RaisePropertyChanged(nameof(IsBusy));
            RaiseCanExecuteChanged();
        }

        protected virtual void RaiseCanExecuteChanged()
        {

        }

        private async Task StartAsync()
        {
            if (IsBusy)
            {
                return;
            }
            try
            {
                IncrementBusyCounter();
                await InitializeAsync();
            }
            finally
            {
                // Runs even when InitializeAsync throws, so IsBusy cannot stay true after a failed
                // start.
                DecrementBusyCounter();
            }
        }
    }
}
