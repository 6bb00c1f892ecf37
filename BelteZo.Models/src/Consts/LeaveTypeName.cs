/*
 * Leave type names as static strings; LeaveTypes holds the same values.
 */
namespace BelteZo.Models.Consts
{
	public static class LeaveTypeName
	{
		public static string Sick = "Sick";
		public static string Annual = "Annual";
	}
}
