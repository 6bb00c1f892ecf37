using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Models.Api;

namespace BelteZo.Core.Modules.PinReveal
{
    /// <summary>
    /// Shown while ATM PIN reveal is blocked. It tells the user how many whole hours remain, capped
    /// at 24, and offers a support call.
    /// </summary>
    public class PinRevealTryAgainViewModel : ViewModelBase
    {
        private readonly IPlatformService _platformService;
        private readonly IUsersService _usersService;
        private int _blockedRemainingHours = 24;

        public override string NavigationKey
        {
            get { return "PinRevealTryAgain"; }
        }

        public int BlockedRemainingHours
        {
            get { return _blockedRemainingHours; }
            private set { Set(ref _blockedRemainingHours, value); }
        }

        public IAsyncCommand CallToHelpAsyncCommand { get; }

        public PinRevealTryAgainViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IPlatformService platformService,
            IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _platformService = platformService;
            _usersService = usersService;

            CallToHelpAsyncCommand = Command.Async(ExecuteCallToHelpCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Any failure in the lookups leaves the default of 24 hours; the finally block still
            // publishes the value and enables continuing.
            try
            {
                // Default value
                _blockedRemainingHours = 24;

                // Paired with DecrementBusyCounter in finally, so the busy state is cleared even
                // when a lookup throws.
                IncrementBusyCounter();

                // Get the phone number
                var phoneNumber = await _usersService.GetUserPhoneNumberAsync(cancellationToken);

                // Get the user profile
                var userProfile = await _usersService.GetUserProfileByPhoneNumberAsync(phoneNumber, cancellationToken);

                // Save the user profile
                await _usersService.SaveUserProfileToCacheAsync(userProfile, cancellationToken);

                // Get the date when the atm pin will be unblocked
                if (userProfile?.AtmPinBlockEndDate != null)
                {
                    // Calculate the remaining time
                    var timeSpan = userProfile.AtmPinBlockEndDate.Value - DateTime.UtcNow;

                    // We want the ceil value of the blocked hours
                    _blockedRemainingHours = (int) timeSpan.TotalHours;

                    // Calculate any remaining minute as part of the same last hour
                    var minutes = timeSpan.TotalMinutes % 60;
                    // Rounds a partial hour up: 5 h 30 min left gives (int)5.5 = 5, then 30
                    // leftover minutes add 1 for 6. Exactly 3 h left stays 3.
                    if (minutes > 0)
                    {
                        _blockedRemainingHours += 1;
                    }
                }

                // The maximum lock time is 24 hours
                if (_blockedRemainingHours > 24)
                {
                    // The block lasts at most 24 hours, so a longer gap, such as clock skew
                    // against the server date, never shows more than 24.
                    _blockedRemainingHours = 24;
                }
            }
            catch (Exception ex)
            {
                // Log the error
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // Notify of the change
                RaisePropertyChanged(nameof(BlockedRemainingHours));

                // Enable continue by click (any click) to be sustituted by RetryCommand
                CanContinue = true;

                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Any tap continues, going to the Destination parameter when set, otherwise to Dashboard.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Log the event
            EventTracker?.Log("atm_blocked24hours_close");

            // If there's a parameter to go back to a specific screen, we use it
            // Otherwise, we keep it default to the Dashboard
            var destination = NavigationService.GetParameter("Destination");
            if (string.IsNullOrWhiteSpace(destination))
            {
                destination = "Dashboard"; // Default screen
            }

            await NavigateToAsync(destination, NavigationLink.Simple);
        }

        /// <summary>
        /// Back is disabled here so the blocked screen can only be left through the continue
        /// command.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            // Ignore
            return Task.CompletedTask;
        }

        private async Task ExecuteCallToHelpCommandAsync()
        {
            // Log the event
            EventTracker?.Log("atm_blocked24hours_dial");

            // Launch the phone dialer
            await _platformService.DialPhoneNumberAsync("+971 6000 00000");
        }
    }
}
