/*
 * Drives an in-app rating screen. The user picks a rating, may type comments, then either
 * continues, which posts the rating, or closes without posting. Both paths log an analytics event
 * and move to a screen chosen from the flow stored in NavigationServiceParameters.InAppRatingFlow.
 * A Green rating can open the platform store review popup, gated by a server flag that is fetched
 * lazily, cached, and cleared once the popup has been shown. CanContinue is recomputed whenever
 * the rating or the busy counter changes. StartAsync also reads an experiment flag from the cached
 * user profile, which only the MtPk exit path uses.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.InAppRating;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.InAppRating;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Modules.InAppRating
{
    public class InAppRatingViewModel : ViewModelBase
    {
        private readonly IInAppRatingService _ratingService;
        private readonly IInAppRatingService _inAppRatingService;
        private readonly IDialogService _dialogService;
        private readonly IPlatformService _platformService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// Set in StartAsync and read only in the MtPk branch for a non-PK beneficiary, to choose
        /// between the referral program and loyalty status screens.
        /// </summary>
        private bool _isNoLoyaltyEnabled;
        /// <summary>
        /// Tri-state cache: null means not fetched yet, and true or false is the fetched answer. It
        /// is forced to false on a fetch failure and after the popup has been shown, so the popup
        /// appears at most once per instance.
        /// </summary>
        private bool? _canShowStoreRating;

        /// <summary>
        /// The one request that every command mutates. It starts at None so Continue stays disabled
        /// until a rating is picked. FeatureName is captured from the flow value current when the
        /// view model is constructed.
        /// </summary>
        private readonly RatingRequest _rating = new RatingRequest
        {
            Value = RatingButtonType.None,
            Comments = string.Empty,
            FeatureName = NavigationServiceParameters.InAppRatingFlow.ToString(),
        };

        public IAsyncCommand CloseRatingCommand { get; private set; }

        public IAsyncCommand<RatingButtonType> SelectRatingAsyncCommand { get; private set; }

        public IAsyncCommand<string> UpdateRatingCommentsAsyncCommand { get; private set; }

        public override string NavigationKey => "InAppRating";

        public InAppRatingViewModel(ITaskManagerFactory taskManagerFactory,
                                    INavigationService navigationService,
                                    IDialogService dialogService,
                                    IInAppRatingService inAppRatingService,
                                    IInAppRatingService ratingService,
                                    IPlatformService platformService,
                                    IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _platformService = platformService;
            _inAppRatingService = inAppRatingService;
            _ratingService = ratingService;
            _usersService = usersService;

            CloseRatingCommand = Command.Async(ExecuteCloseCommandAsync);
            SelectRatingAsyncCommand = Command<RatingButtonType>.Async(ExecuteSelectRatingCommandAsync);
            UpdateRatingCommentsAsyncCommand = Command<string>.Async(ExecuteUpdateRatingCommentsCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // The rating is still None here, so this turns Continue off until the user selects a
            // rating.
            SetCanContinue();

            // Prefetches the store flag so a later Green tap finds it cached and skips the server
            // call.
            await GetCanShowStoreRatingAsync(cancellationToken);

            try
            {
                var profile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                // First returns null when no group or experiment matches, so the experiment is
                // null and _isNoLoyaltyEnabled is set false, the same result as a missing profile.
                var moneyTransferGroup = profile?.ExperimentGroups?.First(group => group.FeatureName.EqualsCI("MoneyTransfer"));
                var noLoyaltyExperiment = moneyTransferGroup?.Experiments?.First(experiment => experiment.Name.EqualsCI("NoLoyalty"));
                // Only a NoLoyalty experiment whose group code matches "B" enables the flag. A
                // missing profile, group or experiment leaves it false.
                _isNoLoyaltyEnabled = noLoyaltyExperiment != null && noLoyaltyExperiment.GroupCode.EqualsCI("B");
            }
            catch (Exception e)
            {
                // Any failure in the lookup is reported and leaves _isNoLoyaltyEnabled at its
                // earlier value, which is false unless it was set before.
                await EventTracker?.ErrorAsync(e);
            }
        }

        /// <summary>
        /// The busy overrides keep CanContinue in step with IsBusy, so Continue is off during the
        /// store-flag fetch and while a rating is being posted.
        /// </summary>
        protected override void IncrementBusyCounter()
        {
            base.IncrementBusyCounter();
            SetCanContinue();
        }

        protected override void DecrementBusyCounter()
        {
            base.DecrementBusyCounter();
            SetCanContinue();
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            if (_rating.Value == RatingButtonType.None)
            {
                return;
            }

            try
            {
                // Marking busy turns CanContinue false for the duration of the post.
                IncrementBusyCounter();
                _rating.Comments ??= string.Empty;
                await _inAppRatingService.PostRatingAsync(_rating, cancellationToken);
            }
            catch (Exception e)
            {
                // A failed post is reported without awaiting it. The flow still logs the event,
                // shows the thank-you dialog and navigates, so the user is not held on this
                // screen.
                _ = EventTracker?.ErrorAsync(e);
            }
            finally
            {
                DecrementBusyCounter();
            }

            // The same payload is logged whether or not the post succeeded.
            var parameters = new Dictionary<string, string>
            {
                { "Rating Value", _rating.Value.ToString() },
                { "Comment", _rating.Comments ?? string.Empty },
                { "Feature Type", _rating.FeatureName ?? string.Empty },
            };

            EventTracker?.Log("rating_submit", parameters);

            // We want to ensure the navigation occurs after dismissal of dialog
            await _dialogService.ShowAsync(Strings.InAppRating_ThankYou, Strings.InAppRating_Feedback, Strings.Done, cancellationToken);

            await NavigateToNextScreenAsync();
        }

        private Task ExecuteCloseCommandAsync()
        {
            return ExecuteGoBackCommandAsync();
        }

        /// <summary>
        /// Closing posts nothing. It logs rating_cancel with the current value, which is None if
        /// nothing was picked, then leaves through the same navigation as a submit.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            var parameters = new Dictionary<string, string>
            {
                { "Rating Value", _rating.Value.ToString() },
            };

            EventTracker?.Log("rating_cancel", parameters);

            return NavigateToNextScreenAsync();
        }

        private async Task NavigateToNextScreenAsync()
        {
            // The target screen depends on the flow that opened the rating. Calling cards leave
            // as mobile recharge does; any flow without a case here leaves the user on this screen.
            switch (NavigationServiceParameters.InAppRatingFlow)
            {
                case InAppRatingFlows.NavigateToMobileRecharge:
                case InAppRatingFlows.VirtualCards:
                    // The mobile recharge parameters are cleared before the History tab is set, so
                    // the new tab value is not wiped.
                    NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);
                    NavigationServiceParameters.MobileRecharge.SelectedTopTab = MobileRechargeMainTabs.History;

                    await NavigateToAsync("MobileRechargeMain");
                    break;
                case InAppRatingFlows.C3ToC3:
                    NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.C3ToC3;
                    // Tab index 1 is given as a raw number here, unlike the enum values used by
                    // the other flows.
                    NavigationServiceParameters.MoneyTransfer.C3ToC3_SelectedTopTab = 1;

                    await NavigateToAsync("MoneyTransferReferralProgram", NavigationLink.Root);
                    break;
                case InAppRatingFlows.MtPk:
                    // A missing beneficiary makes the comparison null rather than true, so it
                    // takes the else branch.
                    var beneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>("SelectedBeneficiary");
                    if (beneficiary?.CountryCode2.EqualsCI("PK") == true)
                    {
                        NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.History;
                        await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
                    }
                    else
                    {
                        // For example, a beneficiary with a non-PK country code and the NoLoyalty
                        // flag true goes to MoneyTransferReferralProgram; with the flag false it
                        // goes to MoneyTransferLoyaltyStatus.
                        await NavigateToAsync(_isNoLoyaltyEnabled ? "MoneyTransferReferralProgram" : "MoneyTransferLoyaltyStatus", NavigationLink.Root);
                    }

                    break;
                case InAppRatingFlows.InAppRating_BillPayment:
                    NavigationServiceParameters.BillPayments.SelectedTopTab = BillPaymentsMainTabs.BillStatus;

                    await NavigateToAsync("BillPaymentsMain");
                    break;
                case InAppRatingFlows.MoneyTransfer:
                    NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;

                    await NavigateToAsync("MoneyTransferMain");
                    break;
                case InAppRatingFlows.SalaryAdvanceFlow:
                    await NavigateToAsync("Dashboard", NavigationLink.Root);
                    break;
            }
        }

        private async Task ExecuteSelectRatingCommandAsync(RatingButtonType rating)
        {
            // A new selection replaces the earlier one, and Continue is re-evaluated immediately.
            _rating.Value = rating;
            SetCanContinue();

            await TaskManager.ExecuteWithCancellationToken(ShowStoreRatingDialogAsync);
        }

        private async Task ShowStoreRatingDialogAsync(CancellationToken cancellationToken)
        {
            // This returns at once if StartAsync already cached the flag. Otherwise it fetches the
            // flag now, which marks the screen busy.
            await GetCanShowStoreRatingAsync(cancellationToken);

            // The popup shows only for Green, with the flag true and no earlier popup. For
            // example, Green, then Red, then Green again opens the popup on the first tap only.
            if (_canShowStoreRating == false || _rating.Value != RatingButtonType.Green || _rating.ShowedStoreRating)
            {
                return;
            }

            // Both guards are set before awaiting the popup, so taps that arrive while it is open
            // do not request it a second time.
            _rating.ShowedStoreRating = true;
            _canShowStoreRating = false;
            await _platformService.PresentAppStoreReviewPopup();
        }

        private Task ExecuteUpdateRatingCommentsCommandAsync(string comments)
        {
            // Null input is stored as empty, so the post and analytics never see a null comment.
            _rating.Comments = comments ?? string.Empty;

            return Task.CompletedTask;
        }

        private async Task GetCanShowStoreRatingAsync(CancellationToken cancellationToken)
        {
            // Once set by a success, a failure or a shown popup, the value is never fetched again.
            if (_canShowStoreRating.HasValue)
            {
                return;
            }

            try
            {
                IncrementBusyCounter();
                var showRating = await _ratingService.GetShowRatingAsync(cancellationToken);
                // A null response counts as "do not show".
                _canShowStoreRating = showRating?.CanShowStore ?? false;
            }
            catch (Exception e)
            {
                // Any exception, cancellation included, caches false, so no fetch is retried for
                // this instance.
                _canShowStoreRating = false;
                _ = EventTracker?.ErrorAsync(e);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private void SetCanContinue()
        {
            // Continue requires a chosen rating and no work in flight.
            CanContinue = _rating != null && _rating.Value != RatingButtonType.None && !IsBusy;
        }
    }
}
