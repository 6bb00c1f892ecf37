/*
 * Two static helpers: one collapses runs of whitespace in a string, and the other tests whether an
 * int is a declared value of an enum type.
 */
using System;
using System.Text;

namespace BelteZo.Models
{
    public static class ModelHelpers
    {
        /// <summary>
        /// Keeps the first character of each whitespace run, then trims both ends, so " a \t\tb "
        /// becomes "a b". A null input throws in the loop.
        /// </summary>
        public static string RemoveExcessWhiteSpace(string input)
        {
            var output = new StringBuilder();

            var previousWasWhiteSpace = false;

            foreach (var c in input)
            {
                if (char.IsWhiteSpace(c))
                {
                    if (!previousWasWhiteSpace)
                    {
                        output.Append(c);
                    }

                    previousWasWhiteSpace = true;
                }
                else
                {
                    previousWasWhiteSpace = false;
                    output.Append(c);
                }
            }

            return output.ToString().Trim();
        }

        /// <summary>
        /// Passes only declared values, so a combination of flags that is not itself declared
        /// fails. IsDefined throws if the enum's underlying type is not int.
        /// </summary>
        public static bool IsValidEnum<TEnum>(int enumValue) where TEnum : Enum
        {
            return Enum.IsDefined(typeof(TEnum), enumValue);
        }

    }

}
