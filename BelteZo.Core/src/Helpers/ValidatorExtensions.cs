/*
 * Runs a group of validator cell view models against one value and turns off their highlights.
 */
using BelteZo.Core.Modules.Base.Validators;
using System.Collections.Generic;

namespace BelteZo.Core.Helpers
{
    public static class ValidatorExtensions
    {
        /// <summary>
        /// Uses non-short-circuiting &amp;= on bool, so every validator runs and updates its own
        /// state even after an earlier one fails. A null entry counts as a failure, and an empty
        /// sequence returns true.
        /// </summary>
        public static bool CheckRules(this IEnumerable<ValidatorCellViewModel> validatorViewModels, object parameter, bool useHighlight = false)
        {
            var isValid = true;

            foreach (ValidatorCellViewModel validatorCellViewModel in validatorViewModels)
            {
                isValid &= validatorCellViewModel?.CheckRule(parameter, useHighlight) ?? false;
            }

            return isValid;
        }

        public static void DisableHighlights(this IEnumerable<ValidatorCellViewModel> validatorViewModels)
        {
            foreach (ValidatorCellViewModel validatorCellViewModel in validatorViewModels)
            {
                // Unlike CheckRules, this loop does not skip null entries.
                validatorCellViewModel.DisableHighlight();
            }
        }
    }
}
