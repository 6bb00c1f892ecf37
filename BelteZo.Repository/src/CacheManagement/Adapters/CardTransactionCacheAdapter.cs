/*
 * Flattens a CardTransaction into a CardTransactionCache row and rebuilds it, splitting the nested
 * TransactionAmount into separate Amount and Currency columns. Date, IsCharge, IsFirstInMonth and
 * MerchantName are copied directly, and null input gives null.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.Api;
using BelteZo.Repository.CacheManagement.Tables;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class CardTransactionCacheAdapter : CacheAdapterBase<CardTransactionCache, CardTransaction>
    {
        public CardTransactionCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override CardTransaction Adapt([MaybeNull] CardTransactionCache cache)
        {
            if(cache == null)
            {
                return null;
            }

            // A new TransactionAmount is built from the two columns each time, so a model read
            // from a row never has a null Amount.
            return new CardTransaction()
            {
                Amount = new TransactionAmount() 
                { 
                    Amount = cache.Amount,
                    Currency = cache.Currency
                },
                Date = cache.Date,
                IsCharge = cache.IsCharge,
                IsFirstInMonth = cache.IsFirstInMonth,
                MerchantName = cache.MerchantName
            };
        }

        public override CardTransactionCache Adapt([MaybeNull] CardTransaction model)
        {
            if(model == null)
            {
                return null;
            }
            // A model whose Amount is null is stored as 0 with an empty currency. Read back, it
            // becomes a TransactionAmount of 0 and "" rather than null.
            return new CardTransactionCache()
            {
                Amount = model.Amount?.Amount ?? decimal.Zero,
                Currency = model.Amount?.Currency ?? string.Empty,
                Date = model.Date,
                IsCharge = model.IsCharge,
                IsFirstInMonth = model.IsFirstInMonth,
                MerchantName = model.MerchantName
            };
        }
    }
}
