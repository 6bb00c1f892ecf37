/*
 * Backs the screen shown when a salary advance is not available. On start it enables Continue,
 * loads the audio instructions link for the user's nationality, and decides whether to show the
 * requirements tutorial. That decision is kept as a JSON record in secure storage under a fixed
 * key, which is read and then rewritten on each visit. Back and Continue both return to the
 * dashboard as the navigation root, so this screen never leads further into the salary advance
 * flow.
 */
using BelteZo.Api.Api.SalaryAdvance;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.SalaryAdvance;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceUnavailableViewModel : ViewModelBase
    {
        private readonly ISalaryAdvanceService _salaryAdvanceService;
        private readonly ISecureStorage _secureStorage;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly IUsersService _usersService;

        public override string NavigationKey => "SalaryAdvanceUnavailable";

        protected override string GetTitle() => LocalizationHelpers.GetString("SalaryAdvance_SalaryAdvance");

        private string _audioUrl;
        public string AudioUrl { get => _audioUrl; private set => Set(ref _audioUrl, value); }

        private bool _showTutorial;
        public bool ShowTutorial { get => _showTutorial; private set => Set(ref _showTutorial, value); }


        public SalaryAdvanceUnavailableViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            ISalaryAdvanceService salaryAdvanceService,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer,
            IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _salaryAdvanceService = salaryAdvanceService;
            _secureStorage = secureStorage;
            _jsonSerializer = jsonSerializer;
            _usersService = usersService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // Continue is enabled before the tutorial load runs, so a slow or failing load cannot
            // keep the user on this screen.
            CanContinue = true;
            await GetTutorialAsync(cancellationToken);
        }

        protected override async Task ExecuteGoBackCommandAsync() => await NavigateToAsync("Dashboard", NavigationLink.Root);

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken) => await NavigateToAsync("Dashboard", NavigationLink.Root);

        private async Task GetTutorialAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Paired with the decrement in finally, so the busy indicator is released even
                // when a lookup throws.
                IncrementBusyCounter();
                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                var salaryAdvanceCriteria = await _salaryAdvanceService.GetSalaryAdvanceCriteriaAsync(userProfile.Nationality, cancellationToken);
                // If no criteria come back, AudioUrl is set to null instead of the code throwing.
                AudioUrl = salaryAdvanceCriteria?.AudioInstructionsUrl;
                var salaryAdvanceTutorialJson = await _secureStorage.GetAsync("SalaryAdvanceRequirementsTutorial").ConfigureAwait(false);
                var salaryAdvanceTutorial = _jsonSerializer.Deserialize<SalaryAdvanceRequirementsTutorial>(salaryAdvanceTutorialJson);
                // The tutorial shows when nothing is stored, when the stored record belongs to
                // another user, or when its flag is still set. For example, a record saved for
                // user 7 and read by user 9 gives true.
                ShowTutorial = salaryAdvanceTutorial == null || salaryAdvanceTutorial.UserId != userProfile.Id || salaryAdvanceTutorial.ShowTutorial;
                if (salaryAdvanceTutorial == null)
                {
                    salaryAdvanceTutorial = new SalaryAdvanceRequirementsTutorial();
                }
                // The record is rewritten for the current user with the flag cleared, so that user
                // does not see the tutorial on the next visit. An exception before this point
                // leaves the stored record unchanged.
                salaryAdvanceTutorial.UserId = userProfile.Id;
                salaryAdvanceTutorial.ShowTutorial = false;
                await _secureStorage.SetAsync("SalaryAdvanceRequirementsTutorial", _jsonSerializer.Serialize(salaryAdvanceTutorial));
            }
            catch (System.Exception ex)
            {
                // A failure in the profile, criteria or storage steps goes to the shared error
                // handler instead of escaping StartAsync.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
    }
}
