/*
 * Draws one row of the subscriptions list: an icon chosen from the plan's code, the title, the
 * short description, the fee with its billing period in lowercase, and one of three status
 * markers. Tapping the row runs the click command handed in by the adapter, passing this row's
 * Subscription. Cleanup nulls the command, context and most view references.
 */
using System;
using System.Text;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api.Subscriptions;

namespace BelteZo.Droid.Core.Subscriptions
{
    public class SubscriptionItemViewHolder : ViewHolderBase
    {
        /// <summary>
        /// Comes from the adapter and is shared by every row it creates. It may be null, and the
        /// click handler allows for that.
        /// </summary>
        private IAsyncCommand<Subscription> _itemClickCommand;
        private AppCompatImageView _imageView;
        private TextView _nameTextView;
        private TextView _descriptionTextView;
        private TextView _feeTextView;
        private TextView _activeTextView;
        private Context _context;
        private TextView _activeInheritedTextView;
        private LinearLayout _subscribeLinearLayout;
        private TextView _subscribeTextView;

        public SubscriptionItemViewHolder(Context context,View itemView, IAsyncCommand<Subscription> itemClickCommand) : base(itemView)
        {
            _context = context;
            _itemClickCommand = itemClickCommand;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.subscriptionImageView);
            _nameTextView = view.FindViewById<TextView>(Resource.Id.subscriptionNameTextView);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.subscriptionDescriptionTextView);
            _feeTextView = view.FindViewById<TextView>(Resource.Id.subscriptionFeeTextView);
            _activeTextView = view.FindViewById<TextView>(Resource.Id.activeTextView);
            _subscribeLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.subscribeLinearLayout);
            _activeInheritedTextView = view.FindViewById<TextView>(Resource.Id.activeInheritedTextView);
            _subscribeTextView = view.FindViewById<TextView>(Resource.Id.subscribeTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Subscription-specific content is set only when Data is a Subscription. The fixed
            // labels below are set in every case.
            if (Data is Subscription subscription)
            {
                _imageView?.SetImageResourceEx(_context, SubscriptionHelpers.GetIconFromCode(subscription.Code));
                _nameTextView.SetText(subscription.Title);
                _descriptionTextView.SetText(subscription.ShortDescription);
                var formattedFee = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(subscription.Fee);
                // Combines the formatted amount with the lowercased period. For example, a
                // formatted amount followed by FeeIteration "Monthly" gives "<amount> monthly".
                _feeTextView.SetText($"{formattedFee} {subscription.FeeIteration.ToLowerInvariant()}");
                SetIsActive(subscription);
            }

            // These labels come from localization and are set on every bind, even when Data is not
            // a Subscription.
            _subscribeTextView.SetText(LocalizationHelpers.GetString("CTA_Subscribe"));
            _activeTextView.SetText(LocalizationHelpers.GetString("Subscription_Active"));
            _activeInheritedTextView.SetText(LocalizationHelpers.GetString("ActiveInSecurityAlerts"));
        }

        protected override void Cleanup()
        {
            _itemClickCommand = null;
            _imageView = null;
            _nameTextView = null;
            _descriptionTextView = null;
            _feeTextView = null;
            _activeTextView = null;
            _subscribeLinearLayout = null;
            _context = null;
            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            // Runs the command without awaiting it, using the row's bound Subscription as the
            // argument.
            _itemClickCommand?.ExecuteAsync((Subscription)Data).FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Exactly one marker is visible. IsActiveInParent shows only the inherited label. IsActive
        /// alone shows the active label. Neither shows the subscribe area. A null subscription
        /// counts as neither.
        /// </summary>
        private void SetIsActive(Subscription subscription)
        {
            var isActive = subscription?.IsActive ?? false;
            var isActiveInParent = subscription?.IsActiveInParent ?? false;
            _activeTextView.SetVisible(isActive && !isActiveInParent);
            _activeInheritedTextView.SetVisible(isActiveInParent);
            _subscribeLinearLayout.SetVisible(!isActive && !isActiveInParent);
        }
    }
}
