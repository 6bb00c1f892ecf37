using System;
using System.Text;

namespace BelteZo.Models
{
    public static class ModelHelpers
    {
        /// <summary>
        /// Keeps only the first character of each whitespace run, then trims, so "  a   b " gives
        /// "a b". Null input throws.
        /// </summary>
        public static string RemoveExcessWhiteSpace(string input)
        {
            var output = new StringBuilder();

            var space = false;

            foreach (var c in input)
            {
                if (char.IsWhiteSpace(c))
                {
                    if (!space)
                    {
                        output.Append(c);
                    }

                    space = true;
                }
                else
                {
                    space = false;
                    output.Append(c);
                }
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// Throws if the enum's underlying type is not int, because Enum.IsDefined needs matching
        /// types.
        /// </summary>
        public static bool IsValidEnum<TEnum>(int enumValue) where TEnum : Enum
        {
            return Enum.IsDefined(typeof(TEnum), enumValue);
        }

    }

}
