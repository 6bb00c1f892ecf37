/*
 * SQLite table names; CarouselCards must stay const because a Table attribute uses it.
 */
namespace BelteZo.Models.Consts
{
	public class SqliteTableNames
	{
		public const string MoneyTransferReasons = "MoneyTransferReasons";
		public const string CarouselCards = "CarouselCards";
	}
}
