namespace BelteZo.Models.InputFields
{
	/// <summary>
	/// One dropdown choice. DisplayValue is shown to the user; Value is what gets submitted.
	/// </summary>
	public class DropdownOption
	{
		/// <summary>
		/// Gets or sets the display value.
		/// </summary>
		/// <value>The display value.</value>
		public string DisplayValue { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public string Value { get; set; }
	}
}
