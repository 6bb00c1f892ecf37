/*
 * sqlite-net row type for table "bnpl_products", keyed by ProductId in column "id", which
 * CacheService's replace and delete-by-id calls match on. Installments and PhoneDetails are single
 * text columns, and DeliveryDate is stored as ticks by the shared connection.
 */
using System;
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [Preserve(AllMembers = true)]
    [SQLite.TableAttribute(name: "bnpl_products")]
    public class BNPLProductCache
    {
        #region Public Properties

        [PrimaryKeyAttribute]
        [ColumnAttribute(name: "id")]
        public string ProductId { get; set; }

        [ColumnAttribute(name: "delivery_date")]
        public DateTime DeliveryDate { get; set; }

        [ColumnAttribute(name: "installments")]
        public string Installments { get; set; }

        [ColumnAttribute(name: "details")]
        public string PhoneDetails { get; set; }

        #endregion Public Properties
    }
}
