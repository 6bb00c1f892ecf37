/*
 * Runs a countdown while the ATM PIN is shown. The show command logs an event and starts a
 * one-second timer that lowers PinRevealedElapsedTime from 30. The close command stops the timer,
 * logs an event and navigates away. A single Timer is created lazily and reused, so its Elapsed
 * handler is attached only once and each restart just resets the counter and re-enables the timer.
 * The counter's setter goes through Set, so each tick raises a change notification for the bound
 * view.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.Utilities;
using Timer = System.Timers.Timer;

namespace BelteZo.Core.Modules.PinReveal
{
    public class PinNumberViewModel : ViewModelBase
    {
        /// <summary>
        /// Starting value of the countdown in ticks; with TimerInterval at 1000 ms this is 30
        /// seconds.
        /// </summary>
        private const int PinRevealMaxTime = 30;
        private const int TimerInterval = 1000;

        private Timer _timer;
        /// <summary>
        /// Remaining ticks: 30 at each start, then one less per tick, down to 0.
        /// </summary>
        private int _pinRevealedElapsedTime;

        public int PinRevealedElapsedTime
        {
            get { return _pinRevealedElapsedTime; }
            private set { Set(ref _pinRevealedElapsedTime, value); }
        }

        public override string NavigationKey { get { return "PinNumber"; } }


        public IAsyncCommand ShowAtmPinAgainAsyncCommand { get; }
        public IAsyncCommand CloseAsyncCommand { get; }

        public PinNumberViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            ShowAtmPinAgainAsyncCommand = Command.Async(ExecuteShowAtmPinAgainAsyncCommand);
            CloseAsyncCommand = Command.Async(ExecuteCloseAsyncCommand);
        }


        private async Task ExecuteCloseAsyncCommand()
        {
            // Stop the timer here to consider closing this view via the back button, as well.
            StopTimer();

            // Log event
            EventTracker?.Log("atmpin_nobodycanseescreen_close");

            // The destination comes from the navigation parameters; a null, empty or whitespace
            // value falls back to Dashboard.
            var destination = NavigationService.GetParameter("Destination");
            var page = !string.IsNullOrWhiteSpace(destination)
                ? destination // If destination was set, we use it
                : "Dashboard"; // Otherwise we use the default

            await NavigateToAsync(page, NavigationLink.Simple);
        }


        private Task ExecuteShowAtmPinAgainAsyncCommand()
        {
            LogShowEvent();

            StartTimer();

            return Task.CompletedTask;
        }

        private void StartTimer()
        {
            // Disabling the timer first means a second show press restarts the countdown at 30
            // instead of carrying on from the old value.
            StopTimer();

            PinRevealedElapsedTime = PinRevealMaxTime;

            // The timer is built only once, so OnTimerElapsed is attached a single time; attaching
            // it on every start would lower the counter several times per tick.
            if (_timer == null)
            {
                _timer = new Timer
                {
                    Interval = TimerInterval,
                };

                _timer.Elapsed += OnTimerElapsed;
            }

            _timer.Enabled = true;
        }

        private void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Enabled = false;
            }
        }

        /// <summary>
        /// Example: starting from 30, thirty ticks bring the value to 0, and the next tick sees 0
        /// and disables the timer, so the value never goes negative.
        /// </summary>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // If the counter goes to zero, stop the timer
            if (PinRevealedElapsedTime == 0)
            {
                StopTimer();
                return;
            }

            // If the counter is not zero, decrement it
            PinRevealedElapsedTime--;
        }


        private void LogShowEvent()
        {
            EventTracker?.Log("atmpin_nobodycanseescreen_showpin");
        }
    }
}
