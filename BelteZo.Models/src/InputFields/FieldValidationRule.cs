using System.Collections.Generic;

namespace BelteZo.Models.InputFields
{
	/// <summary>
	/// One validation rule. A rule can set a length range, allowed character types and a regex
	/// together. ErrorMessageKey is a lookup key, not the message text itself.
	/// </summary>
	public class FieldValidationRule
	{
		/// <summary>
		/// Gets or sets the length range.
		/// </summary>
		/// <value>The length range.</value>
		public FieldLengthRange LengthRange { get; set; }

		/// <summary>
		/// Gets or sets the type of the character.
		/// </summary>
		/// <value>The type of the character.</value>
		public IReadOnlyList<string> CharacterTypes { get; set; }

		/// <summary>
		/// Gets or sets the regex expression.
		/// </summary>
		/// <value>The regex expression.</value>
		public string RegexExpression { get; set; }

		/// <summary>
		/// Gets or sets the error message key.
		/// </summary>
		/// <value>The error message key.</value>
		public string ErrorMessageKey { get; set; }
	}
}
