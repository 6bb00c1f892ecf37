namespace BelteZo.Models.QuavoZo
{
	/// <summary>
	/// A row in the country picker. ViewType defaults to a list item, and other view types can be
	/// set.
	/// </summary>
	public class CountryPickerViewListItem
	{
		/// <summary>
		/// The view type.
		/// </summary>
		public CountryPickerViewType ViewType = CountryPickerViewType.Country;

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the phone number country data.
		/// </summary>
		/// <value>The phone number country data.</value>
		public PhoneNumberCountryData PhoneNumberCountryData { get; set; }
	}
}
