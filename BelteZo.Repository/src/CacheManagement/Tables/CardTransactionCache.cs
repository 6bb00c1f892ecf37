/*
 * sqlite-net row for table "card_transactions" with explicit snake_case column names and no
 * primary key. Without a key, the INSERT OR REPLACE that CacheService issues has no row to match,
 * so each insert adds a new row.
 */
using System;
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [Preserve(AllMembers = true)]
    [SQLite.TableAttribute(name: "card_transactions")]
    public class CardTransactionCache
    {
        #region Public Properties

        [ColumnAttribute(name: "merchant_name")]
        public string MerchantName { get; set; }

        [ColumnAttribute(name: "amount")]
        public decimal Amount { get; set; }

        [ColumnAttribute(name: "currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Stored as ticks because the shared connection is opened with storeDateTimeAsTicks.
        /// </summary>
        [ColumnAttribute(name: "date")]
        public DateTime Date { get; set; }

        [ColumnAttribute(name: "is_charge")]
        public bool IsCharge { get; set; }

        [ColumnAttribute(name: "is_first_in_month")]
        public bool IsFirstInMonth { get; set; }

        #endregion Public Properties
    }
}
