/*
 * Loads the salary advance requirements for the user's nationality, numbers each non-blank
 * requirement into a cell view model and keeps the audio instructions address. After the list
 * loads, a record in secure storage decides whether the tutorial is shown. StartAsync runs the
 * load under the busy counter, and any error goes to the error handler. Going back and continuing
 * both lead to the Dashboard as the navigation root.
 */
using BelteZo.Api.Api.SalaryAdvance;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models.SalaryAdvance;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceRequirementsViewModel : ViewModelBase
    {
        #region Services DI
        private readonly ISalaryAdvanceService _salaryAdvanceService;
        private readonly ISecureStorage _secureStorage;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly IUsersService _usersService;
        #endregion

        #region Public Properties
        /// <summary>
        /// The private setter raises no change notification, so views learn of a new value only
        /// from the explicit RaisePropertyChanged in the load's finally block.
        /// </summary>
        public string AudioUrl { get; private set; } 

        /// <summary>
        /// The load fills this field in place and creates it only when the first non-blank
        /// criterion appears. With no usable criteria it stays null rather than becoming an empty
        /// list.
        /// </summary>
        private List<SalaryAdvanceRequirementCellViewModel> _requirements;
        public List<SalaryAdvanceRequirementCellViewModel> Requirements
        {
            get => _requirements;
            private set => Set(ref _requirements, value);
        }

        private bool _showTutorial;
        public bool ShowTutorial
        {
            get => _showTutorial;
            private set => Set(ref _showTutorial, value);
        }
        #endregion

        #region Nvaigation
        public override string NavigationKey => "SalaryAdvanceRequirements";
        #endregion

        #region Constructor
        public SalaryAdvanceRequirementsViewModel(ITaskManagerFactory taskManagerFactory, 
            INavigationService navigationService,
            ISalaryAdvanceService salaryAdvanceService,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer,
            IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _salaryAdvanceService = salaryAdvanceService;
            _secureStorage = secureStorage;
            _jsonSerializer = jsonSerializer;
            _usersService = usersService;
        }
        #endregion

        #region Lifecycle
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            await GetSalaryAdvanceCriteriaAsync(cancellationToken);
        }
        #endregion

        #region Helper Methods

        private async Task GetSalaryAdvanceCriteriaAsync(CancellationToken cancellationToken)
        {
            // Continue is enabled before the fetch, so it stays available even if loading fails.
            CanContinue = true;

            try
            {                           
                IncrementBusyCounter();

                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                // The profile's nationality selects which criteria the service returns.
                var salaryAdvanceCriteria = await _salaryAdvanceService.GetSalaryAdvanceCriteriaAsync(userProfile.Nationality, cancellationToken);

                var criteria = salaryAdvanceCriteria?.Criteria;

                AudioUrl = salaryAdvanceCriteria?.AudioInstructionsUrl;

                if (criteria is not null && criteria.Any())
                {
                    // The number grows only for accepted entries, so criteria ["A", " ", "B"]
                    // become cells numbered 1 and 2.
                    int i = 1;
                    foreach (var requirement in criteria)
                    {
                        if (!string.IsNullOrWhiteSpace(requirement))
                        {
                            if (_requirements is null)
                            {
                                _requirements = new List<SalaryAdvanceRequirementCellViewModel>();
                            }

                            // Adding to the field directly skips Set, which is why the
                            // notification for Requirements waits until finally.
                            _requirements.Add(new SalaryAdvanceRequirementCellViewModel(i, requirement));
                            i++;
                        }
                    }
                }

                // This runs only when the criteria load did not throw. After an error ShowTutorial
                // keeps its previous value.
                await GetShowTutorialAsync(cancellationToken);
            }
            catch (Exception exception)
            {
                await ErrorHandler.HandleErrorAsync(exception, cancellationToken);
            }
            finally
            {
                // This always balances the earlier IncrementBusyCounter. The notifications here
                // refresh bindings whether the load succeeded or failed.
                DecrementBusyCounter();

                RaisePropertyChanged(nameof(Requirements));
                RaisePropertyChanged(nameof(AudioUrl));
            }
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("SalaryAdvance_SalaryAdvance");

        protected override Task ExecuteGoBackCommandAsync()
            => NavigateToAsync("Dashboard", BelteZo.Base.ViewServices.Navigation.NavigationLink.Root);

        /// <summary>
        /// Continue reuses the back behaviour, so both commands return to the Dashboard root.
        /// </summary>
        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
            => ExecuteGoBackCommandAsync();

        /// <summary>
        /// ShowTutorial is true when there is no stored record, or when the record belongs to this
        /// user and is still flagged. The record is then rewritten with this user's id and the flag
        /// cleared. For example, a record {UserId A, ShowTutorial true} viewed by A shows the
        /// tutorial once. Viewed by B, it shows nothing and becomes {B, false}.
        /// </summary>
        private async Task GetShowTutorialAsync(CancellationToken cancellationToken)
        {
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            var showTutorialStr = await _secureStorage.GetAsync("SalaryAdvanceRequirementsTutorial").ConfigureAwait(false);

            var model = _jsonSerializer.Deserialize<SalaryAdvanceRequirementsTutorial>(showTutorialStr);

            ShowTutorial = model is null || (model.UserId == userProfile.Id && model.ShowTutorial);

            model ??= new SalaryAdvanceRequirementsTutorial();
            model.UserId = userProfile.Id;
            model.ShowTutorial = false;

            await _secureStorage.SetAsync("SalaryAdvanceRequirementsTutorial", _jsonSerializer.Serialize(model));
        }

        #endregion
    }
}
