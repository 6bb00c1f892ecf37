/*
 * Shows the list of transfer reasons, keeps one of them marked as selected and hands it to the
 * next step. On start it logs a screen-load event and runs the base start. It then fetches the
 * reasons and picks the first selection: the reason stored under NavigationKey by an earlier
 * Continue, else the one with Id 8, else the first in the list. Tapping a reason moves the
 * IsSelected flag onto it. Continue stores the chosen reason under that same NavigationKey
 * parameter before moving on, so reopening the screen restores the choice.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferReasonsViewModel : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        /// <summary>
        /// The reason that Continue passes on; CanContinue is true only while this is non-null.
        /// </summary>
        private MoneyTransferReason _selectedReason = null;
        private IReadOnlyList<MoneyTransferReason> _reasons = null;

        public IReadOnlyList<MoneyTransferReason> Reasons
        {
            get => _reasons;
            private set => Set(ref _reasons, value);
        }

        public override string NavigationKey => "MoneyTransferReasons";

        protected override string GetTitle() =>
            LocalizationHelpers.GetString("AddBeneficiary");

        public IAsyncCommand<MoneyTransferReason> SelectReasonAsyncCommand { get; }

        public MoneyTransferReasonsViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMoneyTransferService moneyTransferService,
            IRemoteConfigurationService remoteConfigurationService)
            : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _remoteConfigurationService = remoteConfigurationService;

            SelectReasonAsyncCommand = Command<MoneyTransferReason>.Async(ExecuteSelectReasonCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            var trackAnalytics = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title }
            };

            EventTracker?.Log("v3_mt_screen_load", trackAnalytics);

            await base.StartAsync(cancellationToken);

            await GetMoneyTransferReasonsAsync(cancellationToken);
        }

        private Task ExecuteSelectReasonCommandAsync(MoneyTransferReason transferReason)
        {
            // Tapping the current reason again skips the loop. Otherwise the flags are rewritten
            // so that only items whose Id matches the tapped one are marked: with Ids 3, 8, 5 and
            // 5 tapped, only the third stays selected.
            if (_selectedReason == null || _selectedReason.Id != transferReason.Id)
            {
                foreach (var reason in Reasons)
                {
                    reason.IsSelected = reason.Id == transferReason.Id;

                    if (reason.IsSelected)
                    {
                        _selectedReason = transferReason;
                    }
                }

                // The items change in place and the list itself is not replaced, so the change
                // notification is raised by hand to make the view redraw.
                RaisePropertyChanged(nameof(Reasons));
            }

            SetCanContinue();

            return Task.CompletedTask;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            if (!CanContinue)
            {
                return;
            }

            // Stored under this screen's own key, which GetMoneyTransferReasonsAsync reads back to
            // restore the selection.
            NavigationService.AddParameter(NavigationKey, _selectedReason);

            // The flag chooses between going on to the beneficiary review and returning to the
            // previous screen. The analytics event below is logged only after either navigation
            // finishes.
            if (Globals.MoneyTransfer.WUComplianceChangesEnabled)
            {
                await NavigateToAsync(
                    "MoneyTransferBeneficiaryReview",
                    NavigationLink.Simple);
            }
            else
            {
                await base.ExecuteGoBackCommandAsync();
            }

            var trackAnalytics = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title }
            };

            EventTracker?.Log("v3_mt_continue_button_submit", trackAnalytics);
        }

        private async Task GetMoneyTransferReasonsAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                _selectedReason = null;

                // Assigned to the field, bypassing Set, so no notification fires here; the finally
                // block raises it once the selection flags are settled.
                _reasons = await _moneyTransferService.GetReasonsAsync(cancellationToken);

                if (_reasons != null)
                {
                    // Reason with id '8' is the default one.
                    int idx = -1, selectedIdx = -1;

                    var previouslySelectedReason = NavigationService.GetParameter<MoneyTransferReason>(NavigationKey);

                    // The scan stops when it reaches the stored reason, but for Id 8 it only notes
                    // the position and keeps going, so a stored selection wins over the default.
                    // For Ids 3, 8, 5 with a stored 5 this gives selectedIdx 2; with nothing
                    // stored it gives idx 1.
                    for (int i = 0; i < _reasons.Count; i++)
                    {
                        var reason = _reasons[i];
                        reason.IsSelected = false;

                        if (previouslySelectedReason != null && reason.Id == previouslySelectedReason.Id)
                        {
                            selectedIdx = i;
                            break;
                        }
                        else if (reason.Id == 8)
                        {
                            idx = i;
                            continue;
                        }
                    }

                    if (selectedIdx >= 0)
                    {
                        _selectedReason = _reasons[selectedIdx];
                        _selectedReason.IsSelected = true;
                    }
                    else if (idx >= 0)
                    {
                        _selectedReason = _reasons[idx];
                        _selectedReason.IsSelected = true;
                    }
                    else
                    {
                        _selectedReason = _reasons[0];
                        _selectedReason.IsSelected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // Runs whether the fetch succeeded or failed, so CanContinue matches whatever
                // selection was made and the busy counter taken above is released.
                SetCanContinue();

                DecrementBusyCounter();

                RaisePropertyChanged(nameof(Reasons));
            }
        }

        private void SetCanContinue()
        {
            CanContinue = _selectedReason != null;
        }
    }
}
