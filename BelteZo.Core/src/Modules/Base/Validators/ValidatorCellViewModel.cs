/*
 * Wraps one IValidator as a list cell that stores the outcome of its last check as both a boolean
 * and a three-way display state.
 */
using BelteZo.Base.ViewModels;
using BelteZo.Core.Helpers;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.Base.Validators
{
    public class ValidatorCellViewModel : CellViewModelBase
    {
        #region fields

        private readonly IValidator _validator;
        private bool _isRuleValid;
        private ValidatorStates _state;

        #endregion

        #region properties

        public bool IsRuleValid
        {
            get => _isRuleValid;
            private set => Set(ref _isRuleValid, value);
        }

        public ValidatorStates State { get => _state; private set => Set(ref _state, value); }

        public string ValidatorName => _validator.GetValidatorErrorName();
        #endregion

        #region constructors

        public ValidatorCellViewModel(IValidator validator)
        {
            _validator = validator;
        }

        #endregion

        /// <summary>
        /// A passing rule always becomes Valid. A failing rule becomes Highlight when useHighlight
        /// is set and Invalid otherwise, and the boolean result is returned.
        /// </summary>
        public bool CheckRule(object parameter, bool useHighlight = false)
        {
            IsRuleValid = _validator.CheckRule(parameter);
            if (IsRuleValid)
            {
                State = ValidatorStates.Valid;
            }
            else
            {
                State = useHighlight ? ValidatorStates.Highlight : ValidatorStates.Invalid;
            }
            return IsRuleValid;
        }

        /// <summary>
        /// Only Highlight is lowered to Invalid. A Valid state is left as it is.
        /// </summary>
        public void DisableHighlight()
        {
            if (State == ValidatorStates.Highlight)
            {
                State = ValidatorStates.Invalid;
            }
        }
    }
}
