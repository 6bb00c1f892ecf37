/*
 * Supplies the rows of the card transaction list. For each new holder it inflates the transaction
 * item layout and gives the holder the adapter's Context for amount formatting.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Controls;
using BelteZo.Models.Api;
using System;

namespace BelteZo.Droid.Core.Dashboard
{
    public class TransactionsAdapter : RecyclerViewAdapterBase<CardTransaction, TransactionViewHolder>
    {
        #region Constructors

        public TransactionsAdapter(Context context) : base(context)
        {
        }

        /// <summary>
        /// The .NET Android runtime calls this constructor when it wraps an existing Java-side
        /// instance of the adapter.
        /// </summary>
        public TransactionsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Override methods

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = InflateItemLayout(parent, Resource.Layout.ItemCardTransaction);

            return new TransactionViewHolder(Context, itemView);
        }

        #endregion
    }
}
