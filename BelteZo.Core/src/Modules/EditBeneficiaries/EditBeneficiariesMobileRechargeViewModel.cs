/*
 * Shows the user's saved mobile recharge beneficiaries, lets them delete one after confirming, and
 * offers a way back to the main mobile recharge screen. On start, the view model loads the list
 * from the recharge service into a backing field and announces the change once loading ends.
 * Deletion asks the dialog service for confirmation, calls the service, then drops the entry from
 * that same list. Both flows raise and lower the busy counter around their work, so each increment
 * must stay paired with a decrement.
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
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.EditBeneficiaries
{
    public class EditBeneficiariesMobileRechargeViewModel : ViewModelBase
    {
        #region ViewModel Implementation

        readonly IDialogService _dialogService;
        readonly IMobileRechargeService _mobileRechargeService;

        /// <summary>
        /// A plain List raises no per-item change events, so every change to its contents must be
        /// followed by RaisePropertyChanged(nameof(Beneficiaries)) for the view to refresh.
        /// </summary>
        List<MobileRechargeBeneficiary> _beneficiaries;
        public List<MobileRechargeBeneficiary> Beneficiaries
        {
            get { return _beneficiaries; }
            private set { Set(ref _beneficiaries, value); }
        }

        #endregion ViewModel Implementation

        #region Commands

        public IAsyncCommand<MobileRechargeBeneficiary> DeleteBeneficiaryAsyncCommand { get; }

        public IAsyncCommand NavigateToMobileRechargeAsyncCommand { get; }

        #endregion Commands

        #region Constructors

        public EditBeneficiariesMobileRechargeViewModel(
            ITaskManagerFactory taskManagerFactory,
            IDialogService dialogService,
            INavigationService navigationService,
            IMobileRechargeService mobileRechargeService)
            : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _mobileRechargeService = mobileRechargeService;

            DeleteBeneficiaryAsyncCommand = Command<MobileRechargeBeneficiary>.Async(ExecuteDeleteBeneficiaryCommandAsync);
            NavigateToMobileRechargeAsyncCommand = Command.Async(ExecuteNavigateToMobileRechargeCommandAsync);
        }

        #endregion Constructors

        public override string NavigationKey => "EditBeneficiaries";

        private Task ExecuteNavigateToMobileRechargeCommandAsync()
        {
            return NavigateToAsync("MobileRechargeMain", NavigationLink.Root);
        }

        #region protected Implementation

        /// <summary>
        /// Loading is tied to StartAsync, so it runs with the cancellation token the base class
        /// passes in when it starts this view model.
        /// </summary>
        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            return GetBeneficiariesAsync(cancellationToken);
        }

        async Task GetBeneficiariesAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();           
                // The field is replaced before the fetch, so a failed or cancelled request leaves
                // an empty list rather than entries from an earlier load.
                _beneficiaries = new List<MobileRechargeBeneficiary>();

                // An empty string is passed as the first argument, and results are copied into the
                // list only when the service returns at least one item.
                var beneficiaries = await _mobileRechargeService.GetMobileRechargeBeneficiariesAsync(string.Empty, cancellationToken);
                if (beneficiaries.Any())
                {
                    _beneficiaries.AddRange(beneficiaries);
                }
            }
            catch (Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
            finally
            {
                DecrementBusyCounter();
                // The field was written directly, bypassing Set, so this explicit raise is what
                // tells the view; placing it in finally refreshes the view on success and failure
                // alike.
                RaisePropertyChanged(nameof(Beneficiaries));
            }
        }

        #endregion protected Implementation

        #region private Delete Beneficiary

        async Task ExecuteDeleteBeneficiaryCommandAsync(MobileRechargeBeneficiary beneficiary)
        {
            // A null argument from the binding is dropped before the busy counter is touched, so
            // no decrement is needed on this path.
            if (beneficiary == null)
            {
                return;
            }

            try
            {
                IncrementBusyCounter();
                // The dialog gets CancellationToken.None, so it is not tied to the view model's
                // cancellation, and only an Ok response leads on to deletion.
                var dialogResult = await _dialogService.ShowAsync(LocalizationHelpers.GetString(nameof(Strings.Beneficiary_Delete_Confirm)),
                    LocalizationHelpers.GetString(nameof(Strings.CTA_Cancel)),
                    LocalizationHelpers.GetString(nameof(Strings.CTA_Delete)), false, CancellationToken.None);

                if (dialogResult == DialogResponse.Ok)
                {
                    await TaskManager.ExecuteWithCancellationToken(ct =>
                    {
                        return _mobileRechargeService.DeleteMobileRechargeBeneficiaryAsync(beneficiary.BeneficiaryId, ct);
                    });

                    // The entry is removed locally only after the service call finishes without
                    // throwing, so a failed delete leaves it visible.
                    Beneficiaries.Remove(beneficiary);
                    RaisePropertyChanged(nameof(Beneficiaries));
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog or the delete go to ErrorHandler through the task
                // manager, unlike loading errors, which go to the event tracker.
                await TaskManager.ExecuteWithCancellationToken(ct => ErrorHandler.HandleErrorAsync(ex, ct));
            }
            finally
            {
                // This runs on every path after the increment, including a cancelled dialog and a
                // thrown error, which keeps the busy counter balanced.
                DecrementBusyCounter();
            }
        }

        #endregion private Delete Beneficiary        
    }
}
