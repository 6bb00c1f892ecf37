/*
 * Event type names for monitoring. Each is a string equal to its identifier, covering clicks,
 * displays, refreshes, API calls, unknown data, information and diagnostics.
 */
namespace BelteZo.Models.Monitoring
{
	public static class EventTypes
	{
		public const string Click = "Click";
		public const string Display = "Display";
		public const string PullToRefresh = "PullToRefresh";
		public const string Api = "Api";
		public const string UnknownData = "UnknownData";
		public const string Information = "Information";
		public const string Diagnostic = "Diagnostic";
	}
}
