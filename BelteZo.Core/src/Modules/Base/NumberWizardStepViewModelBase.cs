/*
 * Base class for wizard steps whose single input is a numeric code of fixed length. The typed
 * value arrives through UpdateNumberAsyncCommand. It is checked by a digits-only validator and an
 * exact-length validator, and the result drives CanContinue. The value is written to a navigation
 * parameter under the step's NavigationKey when moving on, and read back from that same key on
 * start.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Models;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.Base
{
    public abstract class NumberWizardStepViewModelBase : WizardStepViewModelBase
    {
        #region fields

        private readonly NumericValidator _numericValidator;
        private readonly StringLengthValidator _stringLengthValidator;

        private bool _isNumberValid;


        private string _numberFieldPlaceHolder;
        private string _numberFieldError;

        #endregion

        #region configuration

        /// <summary>
        /// The base constructor reads this to build the length validator. An override therefore
        /// runs before the derived constructor body and must not depend on fields set there.
        /// </summary>
        protected abstract uint NumberLength { get; }

        #endregion

        #region properties

        public string Number { get; protected set; }

        public bool IsNumberValid { get => _isNumberValid; set => Set(ref _isNumberValid, value, true); }
        public string NumberFieldPlaceHolder
        {
            get => _numberFieldPlaceHolder;
            private set => Set(ref _numberFieldPlaceHolder, value);
        }

        public string NumberFieldError
        {
            get => _numberFieldError;
            protected set => Set(ref _numberFieldError, value);
        }

        #endregion

        #region commands

        public IAsyncCommand OnEditFieldFocusAsyncCommand { get; }
        public IAsyncCommand<string> UpdateNumberAsyncCommand { get; }

        #endregion

        #region constructors

        protected NumberWizardStepViewModelBase(ITaskManagerFactory taskManagerFactory, INavigationService navigationService) 
            : base(taskManagerFactory, navigationService)
        {
            OnEditFieldFocusAsyncCommand = Command.Async(ExecuteOnEditFieldFocusCommandAsync);
            UpdateNumberAsyncCommand = Command<string>.Async(ExecuteUpdateNumberCommandAsync);
            _numericValidator = new NumericValidator();
            // An exact-length validator, so both its minimum and maximum equal NumberLength.
            _stringLengthValidator = new StringLengthValidator(NumberLength);


        }

        #endregion

        #region base overrides

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Restores the value that NavigateNextAsync stored under the same key, so stepping
            // back into the page shows what was entered before.
            Number = NavigationService.GetParameter(NavigationKey);

            SetCanContinue();
        }

        public override void ResetErrorsIndicators()
        {
            IsNumberValid = true;
        }

        public override void Cleanup()
        {
            Number = string.Empty;
            // The backing fields are cleared directly rather than through the properties, so no
            // change notification is raised for them.
            _numberFieldPlaceHolder = null;
            _numberFieldError = null;
            base.Cleanup();
        }

        protected override Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            NavigationService.AddParameter(NavigationKey, Number);
            return base.NavigateNextAsync(destinationKey, cancellationToken);
        }

        #endregion

        /// <summary>
        /// All three conditions must hold. With NumberLength 6, "12345a" fails the digit check,
        /// "12345" fails the length check, and "123456" passes unless the page is busy.
        /// </summary>
        protected void SetCanContinue()
        {
            var canContinue = !IsBusy;

            canContinue &= _numericValidator.CheckRule(Number);
            canContinue &= _stringLengthValidator.CheckRule(Number);

            CanContinue = canContinue;
        }

        #region event handlers

        private Task ExecuteOnEditFieldFocusCommandAsync()
        {
            ResetErrorsIndicators();
            return Task.CompletedTask;
        }

        private Task ExecuteUpdateNumberCommandAsync(string number)
        {
            Number = number;

            // Blank input is still stored and re-validated, but it does not clear the error
            // indicators.
            if (!string.IsNullOrWhiteSpace(Number))
            {
                ResetErrorsIndicators();
            }

            SetCanContinue();

            return Task.CompletedTask;
        }

        #endregion
    }
}
