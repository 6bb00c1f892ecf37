/*
 * Shows a send-money dashboard card with a localized two-line title, a fixed image set as
 * background and a send-now button label. Taps on the root layout start the view model's direct
 * transfer command. The click binding is added after the base subscriptions and removed before the
 * base unsubscriptions, so each override mirrors the other.
 */
using Android.Views;
using Android.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
    public class DirectTransferCardFragment : FragmentBase<DirectTransferCardViewModel>
    {
        private TextView _titleTextView;
        private ImageView _transferImageView;
        private ButtonWithSpinner _sendNowButton;
        private LinearLayout _c3toSynoTiaRootLayout;

        protected override Int32 LayoutId => Resource.Layout.fragment_c3toc3_card;

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _titleTextView = view.FindViewById<TextView>(Resource.Id.title);
            _transferImageView = view.FindViewById<ImageView>(Resource.Id.transferImage);
            _sendNowButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.cta);
            _c3toSynoTiaRootLayout = view.FindViewById<LinearLayout>(Resource.Id.main_layout);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("C3ToC3_Card_Title_TwoLine"));

            _transferImageView.SetBackgroundResource(Resource.Drawable.imagecard_sendmoney_2x);

            // The label is the localized CTA_SendNow string with "!" appended in code, so every
            // translation gets the mark added after it.
            UIHelpers.SetText(_sendNowButton, LocalizationHelpers.GetString("CTA_SendNow") + "!");
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(_c3toSynoTiaRootLayout, SendMoneyC3ToC3);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_c3toSynoTiaRootLayout, SendMoneyC3ToC3);

            base.UnsubscribeFromViewEvents();
        }

        private void SendMoneyC3ToC3(Object sender, EventArgs e)
        {
            // Nothing runs when ViewModel or its command is null, because the whole chain
            // short-circuits. Otherwise the command task is not awaited and is passed to
            // FireAndForgetSafeAsync together with the view model's ErrorHandler.
            ViewModel?.SendDirectTransferAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        public DirectTransferCardFragment() : base()
        {

        }
    }
}
