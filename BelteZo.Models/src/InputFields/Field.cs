using BelteZo.Models.Attributes;
using System.Collections.Generic;

namespace BelteZo.Models.InputFields
{
	/// <summary>
	/// A dynamic form field that is described by data rather than built in code. FieldType selects
	/// how it is rendered. ValidationRules and DropdownOptions may both be present, and
	/// SelectedValue holds the user's input. Preserve keeps the members, which are set only by
	/// deserialization.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class Field
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier.
		/// </summary>
		/// <value>The unique identifier.</value>
		public string UniqueId { get; set; }

		/// <summary>
		/// Gets or sets the label.
		/// </summary>
		/// <value>The label.</value>
		public string Label { get; set; }

		/// <summary>
		/// Gets or sets the prefix.
		/// </summary>
		/// <value>The prefix.</value>
		public string Prefix { get; set; }

		/// <summary>
		/// Gets or sets the suffix.
		/// </summary>
		/// <value>The suffix.</value>
		public string Suffix { get; set; }

		/// <summary>
		/// Gets or sets the placeholder.
		/// </summary>
		/// <value>The placeholder.</value>
		public string Placeholder { get; set; }

		/// <summary>
		/// Gets or sets the field code.
		/// </summary>
		/// <value>The field code.</value>
		public string FieldCode { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is required.
		/// </summary>
		/// <value><c>true</c> if this instance is required; otherwise, <c>false</c>.</value>
		public bool IsRequired { get; set; }

		/// <summary>
		/// Gets or sets the type of the field.
		/// </summary>
		/// <value>The type of the field.</value>
		public string FieldType { get; set; }

		/// <summary>
		/// Gets or sets the validation rules.
		/// </summary>
		/// <value>The validation rules.</value>
		public IReadOnlyList<FieldValidationRule> ValidationRules { get; set; }

		/// <summary>
		/// Gets or sets the dropdown options.
		/// </summary>
		/// <value>The dropdown options.</value>
		public IReadOnlyList<DropdownOption> DropdownOptions { get; set; }

		/// <summary>
		/// Gets or sets the selected value.
		/// </summary>
		/// <value>The selected value.</value>
		public string SelectedValue { get; set; }

		/// <summary>
		/// Gets or sets the account number limits.
		/// </summary>
		/// <value>The account number limits.</value>
		public List<string> AccountNumberLimits { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is gw highlighted.
		/// </summary>
		/// <value><c>true</c> if this instance is gw highlighted; otherwise, <c>false</c>.</value>
		public bool IsGwHighlighted { get; set; }
	}
}
