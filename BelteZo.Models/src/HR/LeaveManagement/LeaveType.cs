/*
 * Pairs a leave type's numeric id with its name, plus static sick and annual names.
 */
namespace BelteZo.Models.HR.LeaveManagement
{
	public class LeaveType
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}

	public static class LeaveTypes
	{
		public static string Sick = "Sick";
		public static string Annual = "Annual";
	}
}
