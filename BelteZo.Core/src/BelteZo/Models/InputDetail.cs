/*
 * Describes one input field on a form: its mask, length and format limits, validation rules,
 * provider details and current value, plus a value-change listener fixed at construction. ToString
 * builds the field's display text from the prefix and the value.
 */
using System;
using System.Collections.Generic;
using BelteZo.Base.Services;
using BelteZo.Models.InputFields;

// ReSharper disable once CheckNamespace
namespace BelteZo.Models
{
    public class InputDetail 
    {
        public readonly IInputDetailValueChangedListener Listener;

        public string Mask { get; set; }

        public string[] MaskCharacters { get; set; }

		public int FieldId { get; set; }

        public string Placeholder { get; set; }

        public string FieldCode { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }

        public bool IsMandatory { get; set; }

        public bool IsOptional { get; set; }

        /// <summary>
        /// Defaults to 50 when the field data does not set it.
        /// </summary>
        public int MaxLength { get; set; } = 50;

        public int MinLength { get; set; }

        public string Regex { get; set; }

        public int? ExactLength { get; set; }

        public string CountryCode2 { get; set; }

        public string Prefix { get; set; }

        public bool RequestFocus { get; set; }

        public string Name { get; set; }

        public bool ForceUppercase { get; set; }

        public InputFieldDigitType DigitType { get; set; } = InputFieldDigitType.Default;

        public IReadOnlyList<FieldValidationRule> ValidationRules { get; set; }
        
        public string ProviderLogoUrl { get; set; }

        public string ProviderName { get; set; }

        public int ProviderId { get; set; }

        public int CategoryId { get; set; }

        public InputDetail(IInputDetailValueChangedListener listener)
        {
            Listener = listener;
        }

        /// <summary>
        /// A null prefix becomes empty, and the prefix is trimmed before joining. For example,
        /// Prefix " AB " and Value "12" give "AB12", which then passes through
        /// RemoveExcessWhiteSpace.
        /// </summary>
        public override string ToString()
        {
            return ModelHelpers.RemoveExcessWhiteSpace($"{Prefix?.Trim() ?? string.Empty}{Value}");
        }
    }
}
