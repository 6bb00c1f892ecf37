/*
 * Converts field validation rules both ways. It copies the error message key, regex expression and
 * character types, and sends the nested LengthRange to FieldLengthRangeAdapter; overload
 * resolution picks the direction that matches the property's type.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.InputFields;
using BelteZo.Models.InputFields;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class ValidationRulesAdapter : AdapterBase<FieldValidationRuleDto, FieldValidationRule>
    {
        public override FieldValidationRule Adapt(FieldValidationRuleDto dto)
        {
            // A null rule returns default before any nested adapter is created. A null LengthRange
            // is left to FieldLengthRangeAdapter, which also returns default.
            if (dto == null) return default;
            return new FieldValidationRule
            {
                LengthRange = new FieldLengthRangeAdapter().Adapt(dto.LengthRange),
                ErrorMessageKey = dto.ErrorMessageKey,
                RegexExpression = dto.RegexExpression,
                CharacterTypes = dto.CharacterTypes,
            };
        }

        /// <summary>
        /// The model-to-DTO mirror, which reaches FieldLengthRangeAdapter's opposite overload.
        /// </summary>
        public override FieldValidationRuleDto Adapt(FieldValidationRule model)
        {
            if (model == null) return default;
            return new FieldValidationRuleDto
            {
                LengthRange = new FieldLengthRangeAdapter().Adapt(model.LengthRange),
                ErrorMessageKey = model.ErrorMessageKey,
                RegexExpression = model.RegexExpression,
                CharacterTypes = model.CharacterTypes,
            };
        }
    }
}
