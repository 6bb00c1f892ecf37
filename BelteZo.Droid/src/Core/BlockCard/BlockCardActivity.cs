/*
 * Drives a portrait screen for blocking or unblocking a payment card. Views are looked up once,
 * fixed texts are set during setup, and the title, texts, image and continue-button caption are
 * rewritten from the view model's CardStatus on every rebind and on every change of that property.
 * The status "HardBlocked" or "Blocked" picks the blocked variant, and any other value, null
 * included, picks the active variant. The request-replacement button is bound in
 * SubscribeToViewEvents and unbound in UnsubscribeFromViewEvents. Its click starts the view
 * model's new-card command without awaiting it and sends failures to the view model's error
 * handler.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Profile;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;
using static Android.Views.ViewGroup;

namespace BelteZo.Droid.Core.BlockCard
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BlockCardActivity: ActivityBase<BlockCardViewModel>
    {
        /// <summary>
        /// View references resolved in FindControls. Later methods use them without null checks,
        /// except the card image view, which is always reached through a null-conditional.
        /// </summary>
        private TextView _blockCardTipTextView;
        private ButtonWithSpinner _requestCardButton;
        private AppCompatImageView _cardsImageView;
        private TextView _reportTextView;
        private TextView _reportNumberTextView;
        private TextView _blockCardTitleTextView;
        private TextView _blockCardSubTitleTextView;

        protected override int LayoutId => Resource.Layout.activity_block_card;
        
        protected override int StatusBarColorResourceId => Resource.Color.c3_backgroundGray;

        public BlockCardActivity()
        {
        }

        /// <summary>
        /// Constructor the Android runtime uses when it wraps an existing Java instance; it passes
        /// the handle and its ownership to the base.
        /// </summary>
        public BlockCardActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// Every view used by the other methods is resolved here, so setup, binding and busy-state
        /// code must run only after this lookup.
        /// </summary>
        protected override void FindControls()
        {
            base.FindControls();

            _blockCardTitleTextView = FindViewById<TextView>(Resource.Id.txt_title);
            _blockCardSubTitleTextView = FindViewById<TextView>(Resource.Id.txt_description);
            _blockCardTipTextView = FindViewById<TextView>(Resource.Id.txt_tip);
            _requestCardButton = FindViewById<ButtonWithSpinner>(Resource.Id.btn_request_new_card);
            _cardsImageView = FindViewById<AppCompatImageView>(Resource.Id.img_card);
            _reportTextView = FindViewById<TextView>(Resource.Id.txt_report_title);
            _reportNumberTextView = FindViewById<TextView>(Resource.Id.txt_report_number);
        }

        /// <summary>
        /// Only texts that never change are set here; the texts that depend on status come from
        /// UpdateCardStatus.
        /// </summary>
        protected override void SetupControls()
        {
            base.SetupControls();

            SetupInstructions();
            SetupRequestCardButton();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _requestCardButton.BindClick(RequestCardButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Unbinds the same handler delegate that SubscribeToViewEvents bound, doing the
            // reverse of that method in reverse order.
            _requestCardButton.UnbindClick(RequestCardButtonClick);

            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only a CardStatus change redraws the status-dependent views; every other property
            // goes only to the base handler.
            if (propertyName == nameof(BlockCardViewModel.CardStatus))
            {
                UpdateCardStatus();
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // Renders the current status on each rebind, so the screen matches the view model even
            // if CardStatus never raises a change afterwards.
            UpdateCardStatus();
        }

        protected override void Cleanup()
        {
            _blockCardTitleTextView = null;
            _blockCardSubTitleTextView = null;
            _blockCardTipTextView = null;
            _requestCardButton = null;
            _cardsImageView = null;

            base.Cleanup();
        }

        /// <summary>
        /// isBusy is nullable, and the views are shown and the button enabled only when it is
        /// exactly false. Both true and null hide the texts and image and disable the request
        /// button.
        /// </summary>
        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            ContinueButton.SetIsBusy(isBusy);

            _blockCardTitleTextView.SetVisible(isBusy == false, true);
            _blockCardSubTitleTextView.SetVisible(isBusy == false, true);
            _blockCardTipTextView.SetVisible(isBusy == false, true);
            _cardsImageView?.SetVisible(isBusy == false, true);
            _requestCardButton.SetEnabled(isBusy == false);
        }

        private void UpdateCardStatus()
        {
            // Guards calls that arrive before a view model is attached.
            if (ViewModel == null)
            {
                return;
            }

            // The string match is case-sensitive. For example, "Blocked" gives the blocked texts
            // and the CTA_UnblockCard caption, while "Active", "blocked" or null give the active
            // texts and CTA_BlockCard.
            switch (ViewModel.CardStatus)
            {
                case "HardBlocked":
                case "Blocked":
                    SetupBlockedCard();
                    break;

                default:
                    SetupActiveCard();
                    break;
            }
        }

        /// <summary>
        /// Fills the title, two texts, image and continue caption for a card whose status is not
        /// one of the blocked values.
        /// </summary>
        private void SetupActiveCard()
        {
            _blockCardTitleTextView.SetText(LocalizationHelpers.GetString("BlockCard_Title"));
            _blockCardSubTitleTextView.SetText(LocalizationHelpers.GetString("BlockCard_Unblocked_Subtitle_1"));
            _blockCardTipTextView.SetText(LocalizationHelpers.GetString("BlockCard_Unblocked_Subtitle_2"));
            _cardsImageView?.SetImageResourceEx(this, Resource.Drawable.ic_card_blocked);

            ContinueButton.SetText(LocalizationHelpers.GetString("CTA_BlockCard"));
        }

        /// <summary>
        /// Fills the same five elements for a blocked card, with the unblock call to action on the
        /// continue button.
        /// </summary>
        private void SetupBlockedCard()
        {
            _blockCardTitleTextView.SetText(LocalizationHelpers.GetString("BlockCard_Title_Blocked"));
            _blockCardSubTitleTextView.SetText(LocalizationHelpers.GetString("BlockCard_Blocked_Subtitle_1"));
            _blockCardTipTextView.SetText(LocalizationHelpers.GetString("BlockCard_Blocked_Subtitle_2"));
            _cardsImageView?.SetImageResourceEx(this, Resource.Drawable.ic_card_unblocked);

            ContinueButton.SetText(LocalizationHelpers.GetString("CTA_UnblockCard"));
        }

        private void SetupRequestCardButton()
        {
            _requestCardButton.SetText(LocalizationHelpers.GetString("CTA_RequestReplacementCard"));
        }

        private void RequestCardButtonClick(object sender, EventArgs e)
        {
            // With no view model or no command, the null-conditionals skip the whole chain, so the
            // click does nothing. The task is not awaited, so errors surface only through the
            // error handler passed in.
            ViewModel?.RequestNewCardCommandAsync?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Sets the reporting heading and the fixed contact number shown below it.
        /// </summary>
        private void SetupInstructions()
        {
            _reportTextView.SetText(LocalizationHelpers.GetString("BlockCard_ReportTitle"));
            _reportNumberTextView.SetText("555 01 234 5");
        }
    }
}
