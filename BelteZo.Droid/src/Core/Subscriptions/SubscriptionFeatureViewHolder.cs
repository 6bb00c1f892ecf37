/*
 * Draws one row of a subscription's feature list: a check-mark icon when the feature is available
 * and a cross when it is not, plus the feature's description. The data comes from the base Data
 * property, and only a SubscriptionFeature gets drawn.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Base;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.Subscriptions
{
    public class SubscriptionFeatureViewHolder : ViewHolderBase
    {
        private AppCompatImageView _imageView;
        private TextView _descriptionTextView;
        /// <summary>
        /// Used to load the icon. Cleanup releases it along with the views.
        /// </summary>
        private Context _context;

        public SubscriptionFeatureViewHolder(Context context,View itemView) : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.featureImageView);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.featureDescriptionTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Any other Data leaves the row as it was last drawn.
            if (!(Data is SubscriptionFeature subscriptionFeature)) return;

            _imageView?.SetImageResourceEx(_context,subscriptionFeature.IsAvailable ? Resource.Drawable.check_mark_purple : Resource.Drawable.cross_1);
            _descriptionTextView.SetText(subscriptionFeature.Description);
        }

        protected override void Cleanup()
        {
            _descriptionTextView = null;
            _imageView = null;
            _context = null;
            base.Cleanup();
        }
    }
}
