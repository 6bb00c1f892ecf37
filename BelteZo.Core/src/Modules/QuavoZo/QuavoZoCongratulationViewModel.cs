/*
 * Shows the confirmation after a QuavoZo subscription and decides where the user goes next.
 * StartAsync copies the subscribe response left in NavigationServiceParameters into the bound
 * property. The subscribe command fetches QuavoZo details and stores them back in
 * NavigationServiceParameters for later screens. It then picks a root-level destination from the
 * wizard flow and the nominee details in the response. Going back always returns to the dashboard
 * as root.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.QuavoZo;
using BelteZo.Models.Consts;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class QuavoZoCongratulationViewModel : ViewModelBase
    {
        #region Private and Protected Fields

        private readonly IQuavoZoService _quavoZoService;
        private readonly IDialogService _dialogService;
        private SubscribeResponseQuavoZo _subscribeResponseQuavoZo;

        #endregion

        #region Properties

        public SubscribeResponseQuavoZo SubscribeResponseQuavoZo
        {
            get => _subscribeResponseQuavoZo;
            private set => Set(ref _subscribeResponseQuavoZo, value);
        }
        public IAsyncCommand SubscribeAsyncCommand { get; }
        public override string NavigationKey => NavigationKeys.QuavoZo.QuavoZoCongratulations;

        #endregion

        #region Constructor

        public QuavoZoCongratulationViewModel(ITaskManagerFactory taskManagerFactory,
                            INavigationService navigationService,
                            IQuavoZoService quavoZoService,
                            IDialogService dialogService) : base(taskManagerFactory, navigationService)
        {
            _quavoZoService = quavoZoService;
            _dialogService = dialogService;
            SubscribeAsyncCommand = Command.Async(ExecuteSubscribeCommandAsync);
        }

        #endregion

        #region Command Implementations

        private async Task ExecuteSubscribeCommandAsync()
        {
            try
            {
                // The busy counter is raised first and lowered in finally; any exception in the
                // fetch or navigation shows the localized subscription error dialog instead of
                // propagating.
                IncrementBusyCounter();
                NavigationServiceParameters.QuavoZo.isUserNavigatingFromLandingPage = false;
                // Both global flags are set to false before the fetch and are not restored
                // afterward.
                Globals.QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled = false;
                // CancellationToken.None means the fetch is not cancelled along with the screen.
                var response = await _quavoZoService.GetQuavoZoDetails(CancellationToken.None);
                NavigationServiceParameters.QuavoZo.ValuePropsResponse = response;
                // An unsubscribe flow goes straight to onboarding and skips the video choice
                // below.
                if (NavigationServiceParameters.WizardFlow == WizardFlow.UnSubscribeQuavoZo)
                {
                    await NavigateToAsync(NavigationKeys.QuavoZo.OnboardingQuavoZo, NavigationLink.Root);
                    return;
                }
                // True when nominee details are missing at any level, including a null response;
                // then the generic video screen opens with DrawOnBoarding, otherwise the
                // onboarding video helper opens.
                bool isVideoCompleted = response?.Data?.LifeInsurancePolicyDetails?.NomineeDetails == null;
                if (isVideoCompleted)
                {
                    NavigationServiceParameters.QuavoZo.GenericVideoTypeQuavoZo = GenericVideoType.DrawOnBoarding;
                }
                await NavigateToAsync(isVideoCompleted
                    ? NavigationKeys.QuavoZo.GenericVideoScreenQuavoZo
                    : NavigationKeys.QuavoZo.OnboardingVideoHelperQuavoZo
                    , NavigationLink.Root);
            }
            catch (Exception)
            {
                await _dialogService.ShowErrorAsync(LocalizationHelpers.GetString("QuavoZo_Error_Subscription_Dialog_Message"), CancellationToken.None);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
        #endregion

        #region Lifecycle Methods

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // A null parameter keeps the earlier value; the field is written directly, so the
            // change is raised by hand before the base start runs.
            var response = NavigationServiceParameters.QuavoZo.SubscribeResponseQuavoZo;
            if (response != null)
            {
                _subscribeResponseQuavoZo = response;
            }
            RaisePropertyChanged(nameof(SubscribeResponseQuavoZo));
            await base.StartAsync(cancellationToken);
        }

        #endregion

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Back skips the navigation stack and makes the dashboard the new root.
            return NavigateToAsync(NavigationKeys.Dashboard, NavigationLink.Root);
        }
    }
}
