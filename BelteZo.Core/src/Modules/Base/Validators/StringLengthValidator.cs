/*
 * Checks that a string's length lies within a minimum and an optional maximum, where a maximum of
 * 0 means there is no upper bound.
 */
using BelteZo.Models;
using System;

namespace BelteZo.Core.Modules.Base.Validators
{
    public class StringLengthValidator : IValidator
    {
        public StringLengthValidator(uint minLength, uint? maxLength)
        {
            // A null maximum becomes 0, meaning unbounded.
            InitializeMinMax(minLength, maxLength ?? 0);
        }

        public StringLengthValidator(uint exactLength)
        {
            InitializeMinMax(exactLength, exactLength);
        }


        public uint MinLength { get; private set; }
        public uint MaxLength { get; private set; }


        private void InitializeMinMax(uint minLength, uint maxLength)
        {
            // The order check is skipped when the maximum is 0. As a result an exact length of 0
            // yields min 0 and max 0, which accepts a string of any length.
            if (maxLength > 0 && minLength > maxLength)
            {
                throw new InvalidOperationException("Min length should be inferior than max length in StringLengthValidator");
            }

            MinLength = minLength;
            MaxLength = maxLength;
        }


        public bool CheckRule(object parameter)
        {
            if (parameter is string typedParameter)
            {
                var length = typedParameter?.Length ?? 0;
                // With no upper bound only the minimum applies, for example min 3 accepts
                // "abcdefgh".
                if (MaxLength == 0)
                {
                    return length >= MinLength;
                }

                return length >= MinLength && length <= MaxLength;
            }

            return false;
        }
    }
}
