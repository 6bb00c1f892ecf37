/*
 * Shows a list of subscription features as rows that each hold an icon and a description, inflated
 * from the SMS security feature layout. The adapter inflates each row and wraps it in an
 * SMSSubscriptionFeaturesViewHolder. On bind, it passes the feature at that position to the
 * holder. The holder finds its icon and title views in FindControls, fills them from the bound
 * feature in SetupControls, and lets go of them in Cleanup.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.App;
using Android.Runtime;
using BelteZo.Droid.Base;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Api.Subscriptions;
using Android.Widget;
using BelteZo.Core.Services;
using BelteZo.Models;

namespace BelteZo.Droid.Core.Subscriptions
{
    /// <summary>
    /// Binds subscription features into the security alerts item layout.
    /// </summary>
    public class SMSSubscriptionFeaturesAdapter : RecyclerViewAdapterBase<SubscriptionFeature, SubscriptionFeatureViewHolder>
	{
        public SMSSubscriptionFeaturesAdapter(Context context) : base(context)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
			// Passing false for attachToRoot lets the RecyclerView add the row itself while the
			// parent's layout parameters still apply.
			var view = LayoutInflater.From(Context)
                .Inflate(Resource.Layout.Item_subscription_security_sms_feature, parent, false);

            return new SMSSubscriptionFeaturesViewHolder(view);
        }
        
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the list are ignored instead of throwing.
            if (position < 0 || position >= ItemCount)
                return;

            // A holder of any other type is left unbound, so its row keeps whatever it showed
            // before.
            if (holder is SMSSubscriptionFeaturesViewHolder viewHolder)
                viewHolder.BindData(Items[position]);
        }
    }

    public class SMSSubscriptionFeaturesViewHolder : ViewHolderBase
    {
        #region Fields

        private AppCompatImageView _featureImageView;
        private TextView _titleTextView;

        #endregion

        #region Constructors

        public SMSSubscriptionFeaturesViewHolder(View itemView) : base(itemView)
        {
        }

        #endregion

        #region Methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _featureImageView =  view.FindViewById<AppCompatImageView>(Resource.Id.subscription_sms_Feature_Icon_ImageView);
			_titleTextView = view.FindViewById<TextView>(Resource.Id.subscription_sms_Feature_TitleText);
        }

        /// <summary>
        /// Only SubscriptionFeature data is bound. A blank icon URL leaves whatever image the
        /// recycled row already had.
        /// </summary>
        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is not SubscriptionFeature feature)
                return;

            // The URL is trimmed because it is loaded as-is and surrounding spaces would break the
            // lookup.
            if (!string.IsNullOrWhiteSpace(feature?.IconUrl))
                _featureImageView?.SetImageResourceEx(Application.CurrentActivity, feature?.IconUrl.Trim(),
                    ImageUrlTypes.Url);

            // The title view is filled from the feature's Description.
            UIHelpers.SetText(_titleTextView, feature?.Description);
        }

        /// <summary>
        /// Drops the view references before the base cleanup, so a released holder no longer keeps
        /// its views alive.
        /// </summary>
        protected override void Cleanup()
        {
            _titleTextView = null;
            _featureImageView = null;

            base.Cleanup();
        }
        
        #endregion
    }
}
