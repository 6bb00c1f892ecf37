namespace BelteZo.Models.HR.LeaveManagement
{
	/// <summary>
	/// One leave request of the user, with its dates as the server writes them and its status.
	/// </summary>
	public class Leave
	{
		public string TypeName { get; set; }

		public string StartDate { get; set; }

		public string EndDate { get; set; }

		public int Duration { get; set; }

		public string Status { get; set; }
	}
}
