/*
 * Shows the card renewal FAQ screen: delivery details for the renewed card, a list of FAQs and a
 * button that activates the card. Controls are looked up once in FindControls, and the localized
 * labels that never change are set in SetupControls. Everything that depends on server data is
 * filled only when the view model reports a change to CardRenewalInfo, which rebuilds the FAQ list
 * and rewrites the delivery texts and icon. The activate button runs the view model's activation
 * command without awaiting it, and the busy state shows or hides a progress view.
 */
using System;

using Android.App;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Localization;
using Microsoft.AppCenter.Crashes;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Droid.Core.CardRenewal
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CardRenewalFAQActivity : ActivityBase<CardRenewalFAQViewModel>
    {
        private RecyclerView? _cardRenewalFAQRecyclerView;
        private ButtonWithSpinner? _activateCardCTAButton;
        private ElriFen? _busyProgressBar;
        private TextView? _titleTextView;
        private TextView? _descriptionTextView;
        private AppCompatImageView? _cardIconImageView;
        private TextView? _estimatedDeliveryTitleTextView;
        private TextView? _estimatedDeliveryDescriptionTextView;
        private TextView? _cardFaqListTitleTextView;

        /// <summary>
        /// Layout for this screen; each ID looked up in FindControls must exist in it, otherwise
        /// that field stays null and the null-conditional calls that use it do nothing.
        /// </summary>
        protected override int LayoutId => Resource.Layout.page_card_renewal_faq;

        public CardRenewalFAQActivity()
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _cardRenewalFAQRecyclerView = FindViewById<RecyclerView>(Resource.Id.cardRenewalFAQRecyclerView);
            _activateCardCTAButton = FindViewById<ButtonWithSpinner>(Resource.Id.activateCardCTAButton);
            _busyProgressBar = FindViewById<ElriFen>(Resource.Id.busyProgressBar);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _descriptionTextView = FindViewById<TextView>(Resource.Id.descriptionTextView);
            _estimatedDeliveryTitleTextView = FindViewById<TextView>(Resource.Id.estimatedDeliveryTitleTextView);
            _estimatedDeliveryDescriptionTextView = FindViewById<TextView>(Resource.Id.estimatedDeliveryDescriptionTextView);
            _cardIconImageView = FindViewById<AppCompatImageView>(Resource.Id.cardIconImageView);
            _cardFaqListTitleTextView = FindViewById<TextView>(Resource.Id.cardFaqListTitleTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // These labels come from localization keys and do not depend on view model data, so
            // they are set once here and not on property changes.
            _activateCardCTAButton?.SetText(LocalizationHelpers.GetString("ExpiryCardFAQ_ActivateNowButton"));
            Toolbar?.SetTitle(LocalizationHelpers.GetString("ExpiryCardFAQ_Title"));
            _cardFaqListTitleTextView?.SetText(LocalizationHelpers.GetString("ExpiryCardFAQ_ListTitle"));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only CardRenewalInfo triggers a refresh; the list and the header details are both
            // rebuilt from it, so a new value replaces all server-driven content together.
            if (propertyName == nameof(ViewModel.CardRenewalInfo))
            {
                SetupFAQRecyclerView();
                SetupFAQCardDetails();
            }
        }

        private void SetupFAQCardDetails()
        {
            // Without renewal info there is nothing to show, and the texts keep whatever they held
            // before.
            if (ViewModel is null || ViewModel?.CardRenewalInfo is null)
                return;

            _titleTextView?.SetText(ViewModel?.CardRenewalInfo.CardDeliveryAndFAQs?.DeliveryDetails?.Title);
            _descriptionTextView?.SetText(ViewModel?.CardRenewalInfo.CardDeliveryAndFAQs?.DeliveryDetails?.Description);

            _estimatedDeliveryTitleTextView?.SetText(ViewModel?.CardRenewalInfo.CardDeliveryAndFAQs?.DeliveryDetails?.DeliveryInfoTitle);
            _estimatedDeliveryDescriptionTextView?.SetText(ViewModel?.CardRenewalInfo.CardDeliveryAndFAQs?.DeliveryDetails?.DeliveryInfoDescription);

            // The icon is loaded only for a non-blank URL; with a blank one the image view keeps
            // its previous or layout-defined image.
            if (!string.IsNullOrWhiteSpace(ViewModel?.CardRenewalInfo.CardDeliveryAndFAQs?.DeliveryDetails?.IconUrl))
                _cardIconImageView?.SetImageResourceEx(this, ViewModel?.CardRenewalInfo.CardDeliveryAndFAQs?.DeliveryDetails?.IconUrl, ImageUrlTypes.Url);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Paired with UnbindClick in UnsubscribeFromViewEvents, so the handler is attached
            // once per subscribe cycle and not added twice.
            _activateCardCTAButton.BindClick(ActivateCardClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _activateCardCTAButton.UnbindClick(ActivateCardClick);

            base.UnsubscribeFromViewEvents();
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // isBusy is nullable and is passed through unchanged; how a null value is shown is
            // left to the progress control.
            _busyProgressBar?.Show(isBusy);
        }

        private void SetupFAQRecyclerView()
        {
            // The comparison is with false, so null delivery data still builds an adapter, and
            // SetData turns null into an empty list. A null FAQ list returns here, as Any is false
            // for it.
            if (_cardRenewalFAQRecyclerView is null || ViewModel?.CardRenewalInfo.CardDeliveryAndFAQs?.FAQs.Any() == false)
                return;

            // A new adapter and layout manager are created on every CardRenewalInfo change,
            // replacing the previous ones instead of updating them.
            var adapter = new CardRenewalFAQAdapter(this);
            _cardRenewalFAQRecyclerView.SetLayoutManager(new LinearLayoutManager(this));

            adapter.SetData(ViewModel?.CardRenewalInfo.CardDeliveryAndFAQs?.FAQs);
            _cardRenewalFAQRecyclerView.SetAdapter(adapter);
        }

        /// <summary>
        /// The command's task is not awaited; FireAndForgetSafeAsync receives the view model's
        /// error handler for failures, so the click handler returns at once.
        /// </summary>
        private void ActivateCardClick(object? sender, EventArgs e)
            => ViewModel?.ActivateCardAsyncCommand?.ExecuteAsync()?.FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
    }
}
