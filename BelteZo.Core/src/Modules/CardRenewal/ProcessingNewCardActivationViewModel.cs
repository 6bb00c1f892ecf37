/*
 * Shows a waiting screen while a renewed card is activated. On start it reads a wait time from
 * remote configuration and publishes it for display. It then calls the renewal service with the
 * card number and security code taken from navigation parameters. Once the call returns, a
 * one-second timer counts up to the wait time and then navigates to a success screen or a
 * payment-status screen, depending on the activation result. A failure during the call skips the
 * wait and goes straight to the payment-status screen.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.CardRenewal;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using Timer = System.Timers.Timer;

namespace BelteZo.Core.Modules.CardRenewal
{
    public class ProcessingNewCardActivationViewModel : ViewModelBase
    {
        #region Fields
        private readonly IExpiringCardRenewalService _expiringCardRenewalService;
        private readonly IUsersService _usersService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        /// <summary>
        /// Created lazily by StartTimer and set back to null by CleanupTimer, so a later start
        /// builds a fresh timer with a single Elapsed subscription.
        /// </summary>
        private Timer _loadTimer;
        /// <summary>
        /// Used only when remote configuration returns the value 0.
        /// </summary>
        private int _defaultPeriod = 10;
        private int _waitPeriod;
        /// <summary>
        /// Counts timer ticks, one per second, and is compared with _waitPeriod on each tick.
        /// </summary>
        private int _timeElapsed;
        /// <summary>
        /// Set from the activation response before the timer starts, and read when the wait ends to
        /// pick the destination.
        /// </summary>
        private bool _isNewCardActivated;
        private string _defaultTimerDuration;
        #endregion

        #region Constructors
        public ProcessingNewCardActivationViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IExpiringCardRenewalService expiringCardRenewalService,
            IUsersService usersService,
            IRemoteConfigurationService remoteConfigurationService) : base(taskManagerFactory, navigationService)
        {
            _expiringCardRenewalService = expiringCardRenewalService;
            _usersService = usersService;
            _remoteConfigurationService = remoteConfigurationService;
        }
        #endregion
        /// <summary>
        /// Wait period as text for the view; StartAsync raises it again in its finally block, so
        /// the view refreshes even if start-up fails.
        /// </summary>
        public string DefaultTimerDuration
        {
            get => _defaultTimerDuration;
            private set => Set(ref _defaultTimerDuration, value);
        }
        #region Properties
        public override string NavigationKey => "ProcessingNewCardActivation";
        #endregion

        #region Overrides
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                await base.StartAsync(cancellationToken);

                EventTracker?.Log("Activatenewcard_waiting_screen_open");
                var key = FirebaseRemoteConfiguration.GetKey("card_renewals_api_wait_time");

                //Get Wait Period from remote configurations and assign the value if it's valid
                var waitStr = await _remoteConfigurationService?.GetStringAsync(key);
                // A missing, blank or non-numeric value leaves _waitPeriod unchanged; a parsed 0
                // becomes _defaultPeriod, so "0" gives 10 and "15" gives 15.
                if (!string.IsNullOrWhiteSpace(waitStr) && int.TryParse(waitStr, out var timerDuration))
                {
                    _waitPeriod = timerDuration == 0 ? _defaultPeriod : timerDuration;
                }

                DefaultTimerDuration = _waitPeriod.ToString();

                // Awaited inside the try, so an exception from base start-up or the configuration
                // lookup skips the activation call and goes to the error handler.
                await PostCardRenewalActivationRequestAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                RaisePropertyChanged(nameof(DefaultTimerDuration));
            }
        }
        #endregion

        #region Utility
        private void StartTimer()
        {
            // Restarting reuses the existing timer when there is one, which keeps a single Elapsed
            // handler attached.
            StopTimer();

            if (_loadTimer == null)
            {
                _loadTimer = new Timer { Interval = 1000 };
                _loadTimer.Elapsed += OnTimerElapsed;
            }

            _loadTimer.Enabled = true;
        }

        private void StopTimer()
        {
            if (_loadTimer is not null)
            {
                _loadTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Runs on a timer thread as async void, so exceptions are caught here because no caller
        /// could observe one that escaped. With _waitPeriod 10, ticks 1 to 10 raise _timeElapsed to
        /// 10, and the 11th tick navigates, roughly 11 seconds after the timer starts.
        /// </summary>
        private async void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (_timeElapsed >= _waitPeriod)
                {
                    // Stops and detaches the timer before navigating, so ticks are no longer
                    // scheduled for this handler.
                    CleanupTimer();

                    if (_isNewCardActivated)
                    {
                        await NavigateToAsync("Congratulations", NavigationLink.Simple);
                    }
                    else
                    {
                        await NavigateToAsync("ILOEPaymentStatus", NavigationLink.Simple);
                    }

                    return;
                }

                _timeElapsed++;
            }
            catch (Exception exception)
            {
                await ErrorHandler.HandleErrorAsync(exception, CancellationToken.None);
            }
        }

        private void CleanupTimer()
        {
            StopTimer();

            if (_loadTimer is not null)
            {
                _loadTimer.Elapsed -= OnTimerElapsed;
            }

            _loadTimer = null;
        }

        private async Task PostCardRenewalActivationRequestAsync(CancellationToken cancellationToken)
        {
            try
            {
                var cardNumber = NavigationService.GetParameter("CardNumberV2");
                var cardSecurityCode = NavigationService.GetParameter("CardSecurityCode");

                var activateCardResponse = await _expiringCardRenewalService.ActivateCardAsync(cardNumber, cardSecurityCode, cancellationToken);

                // A null response and a null IsActivated both count as not activated.
                _isNewCardActivated = activateCardResponse?.IsActivated ?? false;

                // The countdown starts only after the service call returns, so the wait is
                // measured from the response rather than from the screen opening.
                StartTimer();
            }
            catch (Exception exception)
            {
                // Clears any timer so that no countdown navigation follows this path's own
                // navigation.
                CleanupTimer();

                await ErrorHandler.HandleErrorAsync(exception, cancellationToken);
                await NavigateToAsync("ILOEPaymentStatus", NavigationLink.Simple);
            }
        }
        #endregion
    }
}
