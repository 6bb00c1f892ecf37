/*
 * Shows the details screen for one money transfer: transfer and beneficiary rows in two lists, a
 * status-step tracker with a coloured message, and an optional cash pickup PIN with copy and
 * WhatsApp share actions. FindControls looks up the views, SetupControls gives them text and their
 * starting hidden state, and SubscribeToViewEvents wires them to view-model commands, with the
 * matching unbind in UnsubscribeFromViewEvents. UpdateBindings redraws both detail lists, while
 * OnViewModelPropertyChanged redraws only the part tied to the property that changed. The busy
 * flag switches between the progress bar and the scrollable content, and vertical scrolling is
 * reported to the view model's event tracker.
 */
using System;
using System.Collections.Generic;

using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferDetailsActivity : ActivityBase<MoneyTransferDetailsViewModel>
    {
        private TextView _transferTextView;
        private TextView _beneficiaryTextView;
        private TextView _transferStatusTextView;
        private TextView _didYouKnowTextView;
        private TextView _getReferralPointTitle;
        private RecyclerView _transferDetailsRecyclerView;
        private RecyclerView _beneficiaryDetailsRecyclerView;
        private ConstraintLayout _referralProgramLayout;
        private TextView _inviteTitle;
        private ButtonWithSpinner _downloadButton;
        private ElriFen _progressBar;
        private ScrollView _mainContentView;
        /// <summary>
        /// Step tracker for the transfer status; UpdateTransferStatusProgress fills it and reads
        /// its current step back to colour the message box below it.
        /// </summary>
        private C3Status _c3Status;
        private LinearLayout _transferStatusMessageContainer;
        private AppCompatImageView _transferStatusImageView;
        private TextView _transferStatusMessageTextView;
        /// <summary>
        /// Holds the cash pickup PIN and its copy and WhatsApp icons; it stays hidden until the
        /// view model supplies a PIN.
        /// </summary>
        private LinearLayout _cashPickupInfoContainer;
        private TextView _cashPickupSharePinTitleTextView;
        private TextView _cashPickupPinTextView;
        private ImageView _copyIconImageView;
        private ImageView _whatsAppIconImageView;

        protected override int StatusBarColorResourceId => Resource.Color.C3WhiteColor;

        protected override int LayoutId => Resource.Layout.moneytransferdetails;

        protected override string MainMenuItem => "/moneytransfer";

        /// <summary>
        /// Drops references to the main views before the base cleanup runs, so the activity stops
        /// holding them once it is torn down.
        /// </summary>
        protected override void Cleanup()
        {
            _transferTextView = null;
            _beneficiaryTextView = null;
            _transferStatusTextView = null;
            _transferDetailsRecyclerView = null;
            _beneficiaryDetailsRecyclerView = null;
            _downloadButton = null;
            _progressBar = null;
            base.Cleanup();
        }

        /// <summary>
        /// Every field used by the later hooks is assigned here, so this must run before
        /// SetupControls and SubscribeToViewEvents; an id missing from the layout leaves its field
        /// null.
        /// </summary>
        protected override void FindControls()
        {
            base.FindControls();
            _transferTextView = FindViewById<TextView>(Resource.Id.transferTextView);
            _beneficiaryTextView = FindViewById<TextView>(Resource.Id.beneficiaryTextView);
            _transferStatusTextView = FindViewById<TextView>(Resource.Id.transferStatusTextView);
            _transferDetailsRecyclerView = FindViewById<RecyclerView>(Resource.Id.transferDetailsRecyclerView);
            _beneficiaryDetailsRecyclerView =
                FindViewById<RecyclerView>(Resource.Id.beneficiaryDetailsRecyclerView);
            _downloadButton = FindViewById<ButtonWithSpinner>(Resource.Id.downloadButton);
            _didYouKnowTextView = FindViewById<TextView>(Resource.Id.didYouKnowTextView);
            _referralProgramLayout = FindViewById<ConstraintLayout>(Resource.Id.referralProgramLayout);
            _getReferralPointTitle = FindViewById<TextView>(Resource.Id.getReferralPointTitle);
            _inviteTitle = FindViewById<TextView>(Resource.Id.inviteTitle);
            _progressBar = FindViewById<ElriFen>(Resource.Id.progressBar1);
            _mainContentView = FindViewById<ScrollView>(Resource.Id.mainContentView);
            _c3Status = FindViewById<C3Status>(Resource.Id.c3_status);
            _transferStatusMessageContainer = FindViewById<LinearLayout>(Resource.Id.transferStatusMessageContainer);
            _transferStatusImageView = FindViewById<AppCompatImageView>(Resource.Id.transferStatusImageView);
            _transferStatusMessageTextView = FindViewById<TextView>(Resource.Id.transferStatusMessageTextView);
            _cashPickupInfoContainer = FindViewById<LinearLayout>(Resource.Id.cashPickupInfoContainer);
            _cashPickupSharePinTitleTextView = FindViewById<TextView>(Resource.Id.cashPickupSharePinTitleTextView);
            _cashPickupPinTextView = FindViewById<TextView>(Resource.Id.cashPickupPinTextView);
            _copyIconImageView = FindViewById<ImageView>(Resource.Id.copyIconImageView);
            _whatsAppIconImageView = FindViewById<ImageView>(Resource.Id.whatsAppIconImageView);
        }

        /// <summary>
        /// Content starts hidden and is shown only once the busy state clears. The download button
        /// and the cash pickup box also start hidden; nothing else in this class makes the download
        /// button visible again.
        /// </summary>
        protected override void SetupControls()
        {
            base.SetupControls();
            _transferTextView.SetText(LocalizationHelpers.GetString("Transfer"));
            _beneficiaryTextView.SetText(LocalizationHelpers.GetString("Beneficiary"));
            _didYouKnowTextView?.SetText(LocalizationHelpers.GetString("RP_DidYouKnowText"));
            _inviteTitle?.SetText(LocalizationHelpers.GetString("RP_InviteText"));
            _getReferralPointTitle?.SetText(LocalizationHelpers.GetString("RP_Dashboard_BannerTitle"));
            // Both lists need a layout manager before an adapter is set, or RecyclerView draws no
            // rows.
            _transferDetailsRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));
            _beneficiaryDetailsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            _mainContentView.SetVisible(false);
            _downloadButton?.SetText(LocalizationHelpers.GetString("Download_Receipt"));
            _downloadButton?.SetLeftDrawable(Resource.Drawable.icon_download);
            _downloadButton?.SetVisible(false);
            _cashPickupInfoContainer.SetVisible(false);
        }

        /// <summary>
        /// Views called without a null-conditional must exist in the layout, or subscribing throws.
        /// </summary>
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            _referralProgramLayout?.BindClick(OnReferralProgrammClick);
            _whatsAppIconImageView.BindClick(OnWhatsAppIconImageViewClick);
            _copyIconImageView.BindClick(OnCopyIconImageViewClick);
            if (_mainContentView != null)
            {
                _mainContentView.ScrollChange += OnScrollChange;
            }
        }

        /// <summary>
        /// Removes the same handlers that SubscribeToViewEvents added, so a later resubscribe does
        /// not attach them twice.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            _referralProgramLayout?.UnbindClick(OnReferralProgrammClick);
            _whatsAppIconImageView.UnbindClick(OnWhatsAppIconImageViewClick);
            _copyIconImageView.UnbindClick(OnCopyIconImageViewClick);

            if (_mainContentView != null)
            {
                _mainContentView.ScrollChange -= OnScrollChange;
            }

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Rebuilds both detail lists from the current view model. A missing view model counts as
        /// busy, so the content stays hidden.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdateTransferDetails();
            UpdateBeneficiaryDetails();
            var isBusy = ViewModel?.IsBusy ?? true;
            _mainContentView.SetVisible(!isBusy);
        }

        /// <summary>
        /// A null busy value is treated as busy. The progress bar and the content are always shown
        /// in opposite states, for example isBusy false shows the content and hides the bar.
        /// </summary>
        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);
            var isBusyValue = isBusy ?? true;
            _progressBar.SetVisible(isBusyValue);
            _mainContentView.SetVisible(!isBusyValue);
        }

        /// <summary>
        /// Property names not listed here cause no redraw. The status steps and the cash pickup PIN
        /// are redrawn only through this switch, not by UpdateBindings.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(MoneyTransferDetailsViewModel.TransferDetails):
                    UpdateTransferDetails();
                    break;
                case nameof(MoneyTransferDetailsViewModel.BeneficiaryDetails):
                    UpdateBeneficiaryDetails();
                    break;
                case nameof(MoneyTransferDetailsViewModel.MoneyTransferStatusSteps):
                    UpdateTransferStatusProgress();
                    break;
                case nameof(MoneyTransferDetailsViewModel.CashPickupTransferDetails):
                    SetupCashPickupPin();
                    break;
            }
        }

        private void SetupCashPickupPin()
        {
            // The type pattern acts as a null check across the whole chain, so a missing view
            // model, missing details or missing PIN all hide the box.
            if (ViewModel?.CashPickupTransferDetails?.CashPickupPin is object)
            {
                _cashPickupInfoContainer.SetVisible(true);
                _cashPickupSharePinTitleTextView.SetText(LocalizationHelpers.GetString("CashPickup_SharePin_Title_Without_Digit"));
                // The PIN's display text comes from MoneyTransferHelpers.GetFormattedCashPickupPin
                // and is passed through string.Format with no arguments.
                _cashPickupPinTextView.SetText(string.Format(MoneyTransferHelpers.GetFormattedCashPickupPin(ViewModel.CashPickupTransferDetails.CashPickupPin)));
            }
            else
            {
                _cashPickupInfoContainer.SetVisible(false);
            }
        }

        /// <summary>
        /// Each click handler does nothing when the view model is null.
        /// </summary>
        private void OnReferralProgrammClick(object sender, EventArgs e)
        {
            ViewModel?.ReferralProgramAsyncCommand?.ExecuteAsync();
        }

        private void OnWhatsAppIconImageViewClick(object sender, EventArgs e)
        {
            ViewModel?.StartWhatsAppSendListAsyncCommand?.ExecuteAsync();
        }

        private void OnCopyIconImageViewClick(object sender, EventArgs e)
        {
            ViewModel?.CopyCashPickupPinAsyncCommand.ExecuteAsync();
        }

        /// <summary>
        /// A new adapter is built on every call rather than the old one being refilled, so each
        /// update fully replaces the rows shown. A null view model passes null data to the adapter.
        /// </summary>
        private void UpdateTransferDetails()
        {
            if (_transferDetailsRecyclerView == null)
            {
                return;
            }

            var adapter = new MoneyTransferDetailsAdapter(this, Resource.Layout.moneytransferdetails_listitem);
            adapter.SetData(ViewModel?.TransferDetails);
            _transferDetailsRecyclerView.SetAdapter(adapter);
        }

        /// <summary>
        /// Fills the step tracker, then colours the message box and sets its icon to match the step
        /// marked current.
        /// </summary>
        private void UpdateTransferStatusProgress()
        {
            if (_c3Status == null)
                return;
            // The comparison with true covers three cases: a null view model, a null list and an
            // empty list. Each of them hides both the tracker and the message box.
            if (ViewModel?.MoneyTransferStatusSteps?.Any() != true)
            {
                _c3Status.SetVisible(false);
                _transferStatusMessageContainer.SetVisible(false);
                return;
            }

            // The steps must be assigned before SetupControl, which builds the tracker from them.
            _c3Status.StatusSteps = ViewModel?.MoneyTransferStatusSteps;

            _c3Status.SetupControl();

            // First returns null if no step has IsCurrent set; the message then gets a white
            // background and the start icon, so the step list should mark one current step. The
            // Any() check above only rules out an empty list.
            var currentMtStatusStep = _c3Status.StatusSteps.First(x => x.IsCurrent);

            // Mutate gives this view its own copy of the background, so the colour change does not
            // spread to other views that share the same drawable. The colour is applied only when
            // the background is a GradientDrawable.
            if (_transferStatusMessageContainer?.Background?.Mutate() is Android.Graphics.Drawables.GradientDrawable bgDrawable)
            {
                bgDrawable.SetColor((int)C3StatusHelpers.GetStatusBgColor(this, currentMtStatusStep));
            }
            _transferStatusImageView?.SetImageResource(C3StatusHelpers.GetStatusIconId(currentMtStatusStep?.Status));
            // The icon is tinted with the sub-text colour whatever the status is; only the icon
            // resource and the background colour change with the step.
            _transferStatusImageView?.SetColorFilter(ResourceHelpers.GetColor(this, Resource.Color.C3SubTextColor), Android.Graphics.PorterDuff.Mode.SrcIn);
            _transferStatusMessageTextView?.SetText(ViewModel?.MoneyTransferStatusMessage);
        }

        /// <summary>
        /// Works the same way as UpdateTransferDetails, but uses the beneficiary row layout and
        /// data.
        /// </summary>
        private void UpdateBeneficiaryDetails()
        {
            if (_beneficiaryDetailsRecyclerView == null)
            {
                return;
            }

            var adapter = new MoneyTransferDetailsAdapter(this, Resource.Layout.beneficiarydetails_listitem);
            adapter.SetData(ViewModel?.BeneficiaryDetails);
            _beneficiaryDetailsRecyclerView.SetAdapter(adapter);
        }

        private void OnScrollChange(object sender, View.ScrollChangeEventArgs e)
        {
            // Horizontal-only scroll events are skipped. For example, OldScrollY 120 and ScrollY
            // 120 log nothing, while 120 to 180 logs one event.
            if (e.OldScrollY == e.ScrollY) { return; }

            // Both values come from the view model and are null if it is missing. Every scroll
            // event that moves vertically logs a separate entry.
            var clickEventScreenParmetersScroll = new Dictionary<string, string>
            {
                 { "ScreenName", ViewModel?.NavigationKey },
                 { "Screen Title", ViewModel?.Title }
            };
            ViewModel?.EventTracker?.Log("v3_mt_screen_scroll", clickEventScreenParmetersScroll);
        }
    }
}
