/*
 * Feeds the subscriptions list and picks between two row layouts per item through GetItemViewType.
 * The click command passed to SetData is stored and handed to every holder created afterward, and
 * Dispose clears it. Binding checks the position range and then binds whichever of the two holder
 * types it receives.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using static BelteZo.Base.Services.Helpers.Globals;
using BelteZo.Droid.Controls;
using BelteZo.Models.Api.Subscriptions;
using AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Core.Subscriptions
{
    /// <summary>
    /// Subscription list using two cell layouts: a dedicated one for the DraraRix Plus plan and the
    /// standard one for all others.
    /// </summary>
    public class SubscriptionsAdapter : RecyclerViewAdapterBase<Subscription>
    {
        /// <summary>
        /// Passed to every holder this adapter creates. SetData assigns it before handing the list
        /// to the base.
        /// </summary>
        private IAsyncCommand<Subscription> _itemClickCommand;

        public SubscriptionsAdapter(Context context) : base(context)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The range check keeps Items from being indexed outside its bounds.
            if (position >= 0 && position < ItemCount)
            {
                if(holder is SubscriptionItemViewHolder subscriptionItemViewHolder) subscriptionItemViewHolder.BindData(Items[position]);
                else if (holder is QuavoZoSubscriptionItemViewHolder draraRixItemViewHolder) draraRixItemViewHolder.BindData(Items[position]);
            }
        }

        /// <summary>
        /// View type 1 marks the DraraRix Plus plan, matched by Id without regard to case, and 0 marks
        /// every other plan. OnCreateViewHolder depends on these same numbers.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var subscription=Items[position];
            if (subscription.Id.EqualsCI(QuavoZoGlobals.QuavoZoSubscriptionName)) return 1;
            return 0;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == 1)
            {
                View pointsPayPlusItemView = LayoutInflater.From(Context)?.Inflate(Resource.Layout.subscription_points_pay_plus_item, parent, false);
                // Both row kinds get the same Context and click command. Only the layout and the
                // holder type differ.
                return new QuavoZoSubscriptionItemViewHolder(Context,pointsPayPlusItemView,_itemClickCommand);
            }
            View itemView = LayoutInflater.From(Context)?.Inflate(Resource.Layout.subscription_item, parent, false);
            return new SubscriptionItemViewHolder(Context,itemView, _itemClickCommand);
        }

        /// <summary>
        /// The command is set first, so any holder created after the base SetData receives it.
        /// </summary>
        public void SetData(IReadOnlyList<Subscription> subscriptions, IAsyncCommand<Subscription> itemClickCommand)
        {
            _itemClickCommand = itemClickCommand;
            SetData(subscriptions);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _itemClickCommand = null;
            }
            base.Dispose(disposing);
        }
    }
}
