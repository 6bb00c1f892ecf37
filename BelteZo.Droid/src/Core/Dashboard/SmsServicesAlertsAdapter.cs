/*
 * Supplies the RecyclerView rows that list a subscription's features: the adapter inflates one
 * sms_services_alert_item row per view holder, and each holder shows the Description of the
 * SubscriptionFeature it is given as Data.
 */
using System;
using Xamarin.Essentials;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Android.Content;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api.Subscriptions;
using RecyclerViewAdapterBase = BelteZo.Droid.Controls.RecyclerViewAdapterBase<BelteZo.Models.Api.Subscriptions.SubscriptionFeature, BelteZo.Droid.Core.Dashboard.SmsServicesAlertViewHolder>;
using BelteZo.Base.Utilities;
using Android.Widget;
using View = Android.Views.View;
using BelteZo.Base.Services;

namespace BelteZo.Droid.Core.Dashboard
{
    public class SmsServicesAlertsAdapter : RecyclerViewAdapterBase
    {
        public SmsServicesAlertsAdapter(Context context) : base(context)
        {
        }

        /// <summary>
        /// Constructor for wrapping an existing Java object through its JNI handle, as
        /// Xamarin.Android uses when it creates managed peers.
        /// </summary>
        public SmsServicesAlertsAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because the RecyclerView adds the row to its parent itself;
            // parent is still passed so layout params from the parent apply.
            var itemView = LayoutInflater.From(Context).Inflate(Resource.Layout.sms_services_alert_item, parent, false);

            return new SmsServicesAlertViewHolder(Context, itemView);
        }
    }

    public class SmsServicesAlertViewHolder : ViewHolderBase
    {
        private TextView _captionTextView;
        private readonly Context _context;

        public SmsServicesAlertViewHolder(Context context,View itemView) : base(itemView)
        {
            _context = context;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _captionTextView = view.FindViewById<TextView>(Resource.Id.captionTextView);
        }

        /// <summary>
        /// Data that is not a SubscriptionFeature, including null, leaves the caption unchanged.
        /// </summary>
        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is SubscriptionFeature subscriptionFeature)
            {
                _captionTextView?.SetText(subscriptionFeature.Description);
            }
        }

        /// <summary>
        /// Empties the caption text; a missing caption view is skipped.
        /// </summary>
        protected override void ClearControls()
        {
            base.ClearControls();

            _captionTextView?.ClearText();
        }

        protected override void Cleanup()
        {
            _captionTextView = null;

            base.Cleanup();
        }
    }
}
