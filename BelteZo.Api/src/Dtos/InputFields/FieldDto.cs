/*
 * Definition of one input field in a dynamic form: labels, prefix and suffix, type, required flag,
 * validation rules and dropdown choices.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.InputFields
{
    public class FieldDto
    {
        public int Id { get; set; }

        public string UniqueId { get; set; }

        public string Label { get; set; }

        public string Prefix { get; set; }

        public string Suffix { get; set; }

        public string Placeholder { get; set; }

        public string FieldCode { get; set; }

        public bool IsRequired { get; set; }

        public string FieldType { get; set; }

        /// <summary>
        /// A field may carry several rules, and nothing here says how they combine or in which
        /// order they apply.
        /// </summary>
        public IReadOnlyList<FieldValidationRuleDto> ValidationRules { get; set; }

        public IReadOnlyList<DropdownOptionDto> DropdownOptions { get; set; }

        public bool IsGwHighlighted { get; set; }
    }
}
