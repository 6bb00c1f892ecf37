/*
 * Loads one spend policy for display and toggles its active flag on the server. StartAsync fills
 * OnlinePurchaseLimitsPolicy from the limits service, and the bool command passes through the task
 * manager into the cancellable overload. Passing true updates at once. Passing false first asks
 * for confirmation, then checks the identity document statuses in the cached user profile, and
 * updates only when they pass. Every async step is wrapped in the shared busy counter, and
 * exceptions go to ErrorHandler instead of propagating.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.SpendPolicies;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using BelteZo.Models.SpendPolicies;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.SpendPolicies
{
    public class OnlinePurchaseLimitsViewModel
        : ViewModelBase
    {
        #region Fields
        private readonly IOnlinePurchaseLimitsService _onlinePurchaseLimitsService;
        private readonly IDialogService _dialogService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// Filled lazily by AssertUserHasRmtProfileAsync and reused on later toggles; nothing here
        /// ever refreshes it.
        /// </summary>
        private UserProfile _userProfile;
        #endregion

        #region Properties
        private SpendPolicy _onlinePurchaseLimitsPolicy;
        public SpendPolicy OnlinePurchaseLimitsPolicy
        {
            get => _onlinePurchaseLimitsPolicy;
            // Assigned only when the policy is loaded; later toggles change IsActive on the same
            // instance instead.
            private set => Set(ref _onlinePurchaseLimitsPolicy, value);
        }

        public override string NavigationKey => "OnlinePurchaseLimits";
        #endregion

        #region Commands
        public IAsyncCommand<bool> UpdatePolicyStatusCommandAsync { get; }
        #endregion

        #region Constructors and Destructor
        public OnlinePurchaseLimitsViewModel(ITaskManagerFactory taskManagerFactory,
                                             IUsersService usersService,
                                             IDialogService dialogService,
                                             INavigationService navigationService,
                                             IOnlinePurchaseLimitsService onlinePurchaseLimitsService)
            : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _usersService = usersService;
            _onlinePurchaseLimitsService = onlinePurchaseLimitsService;
            // The bool parameter is the requested IsActive value, not a flip of the current one.
            UpdatePolicyStatusCommandAsync = Command<bool>.Async(ExecuteUpdatePolicyStatusCommandAsync);
        }
        #endregion

        #region Overrides
        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("SP_OnlinePurchaseLimits");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await GetOnlinePurchaseLimitsPolicyAsync(cancellationToken);
        }
        #endregion

        #region Command Implementation
        private async Task ExecuteUpdatePolicyStatusCommandAsync(Boolean enable)
        {
            await TaskManager.ExecuteWithCancellationToken(ct => ExecuteUpdatePolicyStatusCommandAsync(enable, ct));
        }

        private async Task ExecuteUpdatePolicyStatusCommandAsync(Boolean enable, CancellationToken cancellationToken)
        {
            // Does nothing when the policy never loaded or already matches the request; for
            // example, enable=true with IsActive=true returns before any dialog or service call,
            // and before the busy counter is touched.
            if (OnlinePurchaseLimitsPolicy == null || enable == OnlinePurchaseLimitsPolicy.IsActive)
            {
                return;
            }
            try
            {
                // UpdateStatusAsync increments the counter again, so it sits one level deeper
                // during the service call; the finally block balances this increment on every path
                // past here.
                IncrementBusyCounter();
                if (enable)
                {
                    EventTracker.Log("No_OnlinePurchases");
                    await UpdateStatusAsync(true, cancellationToken);
                }
                else
                {
                    // Only the disabling path asks first; any response other than Ok leaves the
                    // policy as it is.
                    var response = await _dialogService.ShowAsync(
                        null,
                        LocalizationHelpers.GetString("SP_WarningMessage"),
                        LocalizationHelpers.GetString("CTA_Cancel"),
                        LocalizationHelpers.GetString("CTA_Yes_Allow"),
                        isDestructive: false,
                        ct: cancellationToken);
                    if (response == DialogResponse.Ok)
                    {
                        EventTracker.Log("Yes_OnlinePurchases");
                        var HasPendingProcessingHandled = await AssertUserHasRmtProfileAsync(cancellationToken);
                        if (HasPendingProcessingHandled)
                        {
                            await UpdateStatusAsync(false, cancellationToken);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // UpdateStatusAsync catches its own errors, so this mainly handles failures from
                // the dialog or the identity check.
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Returns true only on the first branch: a Valid passport, or an Emirates ID that is
        /// Valid, ValidUpdatable or Expired. The branches are tested in order, so a Valid passport
        /// wins even when the Emirates ID is Validating. Other combinations, for example passport
        /// Missing and Emirates ID Rejected, or a null profile, return false without a dialog.
        /// </summary>
        private async Task<Boolean> AssertUserHasRmtProfileAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Fetches only when nothing is cached; a null result is fetched again on the next
                // call.
                _userProfile ??= await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                if (_userProfile?.PassportStatus.EqualsCI("Valid") == true ||
                    _userProfile?.EmiratesIdStatus.EqualsCI("Valid") == true ||
                    _userProfile?.EmiratesIdStatus.EqualsCI("ValidUpdatable") == true ||
                    _userProfile?.EmiratesIdStatus.EqualsCI("Expired") == true)
                {
                    return true;
                }
                else if (_userProfile?.PassportStatus.EqualsCI("Validating") == true || _userProfile?.EmiratesIdStatus.EqualsCI("Validating") == true)
                {
                    await _dialogService.ShowRmtDialogAsync("Pending", Strings.CTA_OkGotIt);
                }
                else if (_userProfile?.EmiratesIdStatus.EqualsCI("Missing") == true && _userProfile?.PassportStatus.EqualsCI("Missing") == true)
                {
                    var response = await _dialogService.ShowRmtDialogAsync("Missing", Strings.CTA_AddEmiratesId);
                    if (response == DialogResponse.Ok)
                    {
                        // EmiratesIdStatus is Missing on this branch, so the flow starts in New
                        // mode; the method still returns false and the policy stays unchanged.
                        await StartUpdateIdentificationFlowAsync(_userProfile.EmiratesIdStatus);
                    }
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }

            // Reached by the pending and missing branches, by unmatched statuses and after a
            // handled exception.
            return false;
        }

        private async Task StartUpdateIdentificationFlowAsync(String emiratesIdStatus)
        {
            // The navigation parameters must all be set before NavigateToAsync, because the target
            // screen reads them.
            NavigationServiceParameters.WizardFlow = "UpdateEmiratesId";
            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
            NavigationServiceParameters.KYC.AllowPassport = true;
            NavigationServiceParameters.KYC.FinishDestinationKey = null;
            // The comparison ignores case; any status other than Missing, including null, selects
            // Renewal.
            if (StringsHelpers.EqualsCI(emiratesIdStatus, "Missing"))
            {
                NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.New;
            }
            else
            {
                NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
            }

            await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
        }

        private async Task UpdateStatusAsync(Boolean enableLimits, CancellationToken cancellationToken)
        {
            if (OnlinePurchaseLimitsPolicy == null)
            {
                return;
            }
            try
            {
                IncrementBusyCounter();
                // The service call carries no flag. The local IsActive is changed only after the
                // call completes without throwing, so after a failure it keeps its old value.
                await _onlinePurchaseLimitsService.UpdateStatusAsync(cancellationToken);
                _onlinePurchaseLimitsPolicy.IsActive = enableLimits;
                // Changing a member of the same instance bypasses Set, so change notification has
                // to be raised by hand for bindings to refresh.
                RaisePropertyChanged(nameof(OnlinePurchaseLimitsPolicy));
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task GetOnlinePurchaseLimitsPolicyAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                // If loading throws, the property keeps its previous value, null on first start,
                // and the command then returns at its first check.
                OnlinePurchaseLimitsPolicy = await _onlinePurchaseLimitsService.GetPolicyAsync(cancellationToken);
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
        #endregion
    }
}
