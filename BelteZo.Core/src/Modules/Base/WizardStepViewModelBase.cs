/*
 * Base for pages in a step-by-step wizard. It keeps a progress percentage with a matching text
 * title, and asks subclasses for a step title. Continue is routed through NavigateNextAsync, which
 * moves on only when ShouldPerformNavigationAsync agrees, and by default that follows CanContinue.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.Base
{
    public abstract class WizardStepViewModelBase : ViewModelBase
    {
        private int _stepsProgress;
        private string _stepsProgressTitle;

        #region properties

        public int StepsProgress 
        { 
            get => _stepsProgress; 
            protected set
            {
                Set(ref _stepsProgress, value);
                // The title always follows the value, so 40 becomes "40%".
                StepsProgressTitle = $"{value}%";
            } 
        }

        public string StepsProgressTitle { get => _stepsProgressTitle; private set => Set(ref _stepsProgressTitle, value); }

        /// <summary>
        /// This is computed on every read, so it only refreshes when StartAsync raises a change for
        /// it.
        /// </summary>
        public string StepWizardTitle => GetStepWizardTitle();

        #endregion

        #region constructors

        protected WizardStepViewModelBase(ITaskManagerFactory taskManagerFactory, INavigationService navigationService) 
            : base(taskManagerFactory, navigationService) { }

        #endregion

        #region protected

        protected abstract string GetStepWizardTitle();
        #endregion

        public virtual void ResetErrorsIndicators()
        {
        }

        public override void Cleanup()
        {
            // The backing field is written directly, so StepsProgressTitle keeps its old text and
            // no change is raised for either property.
            _stepsProgress = -1;
            ResetErrorsIndicators();
            base.Cleanup();
        }

        #region lifecycle

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            RaisePropertyChanged(nameof(StepWizardTitle));
            RaisePropertyChanged(nameof(Title));
        }

        #endregion

        /// <summary>
        /// A subclass can override this to add an asynchronous check before moving on. When it
        /// returns false, NavigateNextAsync does nothing.
        /// </summary>
        protected virtual Task<bool> ShouldPerformNavigationAsync(CancellationToken cancellationToken) => Task.FromResult(CanContinue);

        protected virtual async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            if (await ShouldPerformNavigationAsync(cancellationToken))
            {
                await NavigateToAsync(destinationKey, NavigationLink.Simple);
            }
        }

        /// <summary>
        /// Continue passes no destination key, so the step moves on with a null key unless a
        /// subclass calls NavigateNextAsync with one.
        /// </summary>
        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken) => NavigateNextAsync(null, cancellationToken);
    }
}
