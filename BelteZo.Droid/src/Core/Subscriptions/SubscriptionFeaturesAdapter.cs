/*
 * Supplies the feature rows for the subscription screen. Item storage and binding come from
 * RecyclerViewAdapterBase; this class only inflates the feature row layout and wraps it in a
 * SubscriptionFeatureViewHolder, handing over the adapter's Context for icon loading.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Controls;
using BelteZo.Models.Api.Subscriptions;

namespace BelteZo.Droid.Core.Subscriptions
{
    public class SubscriptionFeaturesAdapter : RecyclerViewAdapterBase<SubscriptionFeature,SubscriptionFeatureViewHolder>
    {
        public SubscriptionFeaturesAdapter(Context context) : base(context)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(Context).Inflate(Resource.Layout.subscription_feature_item, parent, false);
            return new SubscriptionFeatureViewHolder(Context,itemView);
        }
    }
}
