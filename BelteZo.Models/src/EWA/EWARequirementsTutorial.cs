namespace BelteZo.Models.EWA
{
	/// <summary>
	/// Whether to show the requirements tutorial to this user.
	/// </summary>
	public class EWARequirementsTutorial
	{
		/// <summary>
		/// Gets or sets the user identifier.
		/// </summary>
		/// <value>The user identifier.</value>
		public string UserId { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [show tutorial].
		/// </summary>
		/// <value><c>true</c> if [show tutorial]; otherwise, <c>false</c>.</value>
		public bool ShowTutorial { get; set; }
	}
}
