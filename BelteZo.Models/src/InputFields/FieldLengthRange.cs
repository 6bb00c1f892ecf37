namespace BelteZo.Models.InputFields
{
	/// <summary>
	/// An allowed character length range for a field, with Min and Max as whole counts.
	/// </summary>
	public class FieldLengthRange
	{
		/// <summary>
		/// Gets or sets the minimum.
		/// </summary>
		/// <value>The minimum.</value>
		public int Min { get; set; }

		/// <summary>
		/// Gets or sets the maximum.
		/// </summary>
		/// <value>The maximum.</value>
		public int Max { get; set; }
	}
}
