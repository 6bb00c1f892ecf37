/*
 * One validation rule for a field: an optional length range, allowed character types, a regex
 * string and an error message key.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.InputFields
{
    public class FieldValidationRuleDto
    {
        public FieldLengthRangeDto LengthRange { get; set; }

        public IReadOnlyList<string> CharacterTypes { get; set; }

        public string RegexExpression { get; set; }

        public string ErrorMessageKey { get; set; }
    }
}
