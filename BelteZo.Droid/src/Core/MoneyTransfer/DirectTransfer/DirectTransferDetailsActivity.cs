/*
 * Shows the details of one direct transfer on a portrait-only screen backed by
 * DirectTransferDetailsViewModel. UpdateBindings fills every section once. After that,
 * OnViewModelPropertyChanged rebuilds only the section whose property changed: TransferDetails,
 * BeneficiaryDetails or Status. The status string picks the badge colours and the explanatory
 * banner, and decides whether the cancel button can be seen. The button's enabled state follows
 * the view model's busy flag. Cancelling runs the view model's command without awaiting it and
 * hands its errors to the view model's ErrorHandler.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.MoneyTransfer.DirectTransfer
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DirectTransferDetailsActivity : ActivityBase<DirectTransferDetailsViewModel>
    {
        TextView _transferTextView;
        TextView _beneficiaryTextView;
        TextView _transferStatusTextView;
        RecyclerView _transferDetailsRecyclerView;
        RecyclerView _beneficiaryDetailsRecyclerView;
        ButtonWithSpinner _cancelButton;
        TextView _statusDetailsTextView;

        #region Properties

        protected override int LayoutId => Resource.Layout.activity_direct_transfer_details;
        protected override int StatusBarColorResourceId => Resource.Color.c3_lightgreen;

        #endregion

        #region Methods

        protected override void FindControls()
        {
            base.FindControls();
            _transferTextView = FindViewById<TextView>(Resource.Id.transfer_textview);
            _beneficiaryTextView = FindViewById<TextView>(Resource.Id.beneficiary_textview);
            _transferStatusTextView = FindViewById<TextView>(Resource.Id.transferStatus_textView);
            _transferDetailsRecyclerView = FindViewById<RecyclerView>(Resource.Id.transfer_details_recyclerView);
            _beneficiaryDetailsRecyclerView = FindViewById<RecyclerView>(Resource.Id.beneficiary_details_recyclerView);
            _cancelButton = FindViewById<ButtonWithSpinner>(Resource.Id.cancel_button);
            _statusDetailsTextView = FindViewById<TextView>(Resource.Id.status_details_textview);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _transferTextView.SetText(LocalizationHelpers.GetString("Transfer"));
            _beneficiaryTextView.SetText(LocalizationHelpers.GetString("Beneficiary"));

            // Each list gets its layout manager only once, here. UpdateTransferDetails and
            // UpdateBeneficiaryDetails later swap in new adapters without touching it. The ?.
            // allows a layout that lacks either list.
            _transferDetailsRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));
            _beneficiaryDetailsRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));

            if(_cancelButton != null)
            {
                _cancelButton.Text = LocalizationHelpers.GetString("CancelPayment");
                _cancelButton.SetLeftDrawable(Resource.Drawable.UpdateIcon);
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
        
            // Refreshes all three sections together. OnViewModelPropertyChanged refreshes them one
            // at a time as single properties change.
            UpdateTransferStatus();
            UpdateTransferDetails();
            UpdateBeneficiaryDetails();
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // The button follows ViewModel.IsBusy rather than the isBusy argument. With no view
            // model it counts as busy, so the button is disabled.
            var isViewModelBusy = ViewModel?.IsBusy ?? true;

            _cancelButton.SetEnabled(!isViewModelBusy);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Property names not listed fall through with nothing extra done. A Status change, for
            // example, leaves both lists untouched and only redraws the badge, banner and cancel
            // button.
            switch(propertyName)
            {
                case nameof(DirectTransferDetailsViewModel.TransferDetails):
                    UpdateTransferDetails();
                    break;

                case nameof(DirectTransferDetailsViewModel.BeneficiaryDetails):
                    UpdateBeneficiaryDetails();
                    break;

                case nameof(DirectTransferDetailsViewModel.Status):
                    UpdateTransferStatus();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _cancelButton.BindClick(CancelButtonOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _cancelButton.UnbindClick(CancelButtonOnClick);
            base.UnsubscribeFromViewEvents();
        }

        private void CancelButtonOnClick(object sender, EventArgs e)
        {
            // If the view model or its command is null, nothing runs. The task goes to
            // FireAndForgetSafeAsync together with the view model's ErrorHandler instead of being
            // awaited.
            ViewModel?.CancelPaymentAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateBeneficiaryDetails()
        {
            if (_beneficiaryDetailsRecyclerView == null)
            {
                return;
            }

            // A new adapter is built on every call rather than updating the current one, so each
            // change to BeneficiaryDetails replaces the whole list. This list uses the details
            // cell layout, while the transfer list uses the totals cell layout.
            var beneficiaryDetailsAdapter = new MoneyTransferDetailsAdapter(this, Resource.Layout.main_money_transfer_details_cell);
            beneficiaryDetailsAdapter.SetData(ViewModel?.BeneficiaryDetails);
            _beneficiaryDetailsRecyclerView.SetAdapter(beneficiaryDetailsAdapter);
        }

        private void UpdateTransferDetails()
        {
            if(_transferDetailsRecyclerView == null)
            {
                return;
            }

            var transferDetailsAdapter = new MoneyTransferDetailsAdapter(this, Resource.Layout.main_money_transfer_totals_cell);
            transferDetailsAdapter.SetData(ViewModel?.TransferDetails);
            _transferDetailsRecyclerView.SetAdapter(transferDetailsAdapter);
        }

        private void UpdateTransferStatus()
        {
            // Status is null when there is no view model. The same value drives the button, the
            // badge and the banner, so all three stay consistent.
            string transferStatus = ViewModel?.Status;

            // Cancelling is offered only for PENDING, compared case-insensitively. When hidden,
            // the button keeps its space instead of collapsing, because setToInvisibleInsteadOfGone is true.
            _cancelButton.SetVisible(transferStatus.EqualsCI("PENDING"), setToInvisibleInsteadOfGone: true);

            UpdateTransferStatusTextView(transferStatus);
            UpdateStatusDetailsTextView(transferStatus);
        }

        /// <summary>
        /// Text starts white. SUCCESSFUL and REVERSED set their own badge backgrounds and keep the
        /// white text. PENDING sets its background and switches the text to black. Any other value,
        /// such as FAILED, keeps the white text over whatever background the view already had.
        /// </summary>
        void UpdateTransferStatusTextView(string transferStatus)
        {
            if (_transferStatusTextView == null)
            {
                return;
            }

            // The raw status is shown through ToTitleCase, and the checks below compare it
            // case-insensitively.
            _transferStatusTextView.SetText(transferStatus.ToTitleCase());
            _transferStatusTextView.SetTextColor(ResourceHelpers.GetColor(this, Resource.Color.white));

            if (transferStatus.EqualsCI("SUCCESSFUL"))
            {
                _transferStatusTextView.SetBackgroundResource(Resource.Drawable.money_transfer_successful_status_badge_background);
                return;
            }

            if (transferStatus.EqualsCI("PENDING"))
            {
                _transferStatusTextView.SetBackgroundResource(Resource.Drawable.money_transfer_pending_status_badge_background);
                _transferStatusTextView.SetTextColor(ResourceHelpers.GetColor(this, Resource.Color.primary_black));
                return;
            }

            if (transferStatus.EqualsCI("REVERSED"))
            {
                _transferStatusTextView.SetBackgroundResource(Resource.Drawable.money_transfer_reversed_status_badge_background);
            }
        }

        /// <summary>
        /// The banner is hidden first while keeping its space. It is shown again only for PENDING
        /// or REVERSED, so a status such as SUCCESSFUL leaves a blank gap of the same height.
        /// </summary>
        void UpdateStatusDetailsTextView(string transferStatus)
        {
            if (_statusDetailsTextView == null)
            {
                return;
            }

            _statusDetailsTextView.SetVisible(false, setToInvisibleInsteadOfGone: true);

            if (transferStatus.EqualsCI("PENDING"))
            {
                _statusDetailsTextView.SetVisible(true, setToInvisibleInsteadOfGone: true);

                // The beneficiary name is trimmed and falls back to empty. It is then put into the
                // localized pending text with string.Format.
                string beneficiaryName = ViewModel?.BeneficiaryName?.Trim() ?? string.Empty;
                _statusDetailsTextView.SetText(string.Format(LocalizationHelpers.GetString("C3ToC3Transfer_Status_PendingBeneficiary"), beneficiaryName));
                _statusDetailsTextView.SetBackgroundResource(Resource.Drawable.status_details_pending_background);

                Drawable icon = ResourceHelpers.GetDrawable(this, Resource.Drawable.ic_flaggy_thinking);
                // 28 dp is turned into pixels so the icon keeps the same physical size at any
                // screen density. SetBounds is needed because SetCompoundDrawables draws a
                // drawable at its bounds, not at its intrinsic size.
                int iconSize = DisplayHelpers.ConvertDpToPixels(this, 28);
                icon.SetBounds(0, 0, iconSize, iconSize);
                _statusDetailsTextView.SetCompoundDrawables(icon, null, null,null);
                // GetDimension returns pixels as a float, and the cast truncates them to whole
                // pixels.
                _statusDetailsTextView.CompoundDrawablePadding = (int)this.Resources.GetDimension(Resource.Dimension.compoundDrawablePaddingFiveDp);
                return;
            }

            if (transferStatus.EqualsCI("REVERSED"))
            {
                _statusDetailsTextView.SetVisible(true, setToInvisibleInsteadOfGone: true);

                _statusDetailsTextView.SetText(LocalizationHelpers.GetString("C3ToC3TransferReversedDetails"));
                _statusDetailsTextView.SetBackgroundResource(Resource.Drawable.status_details_reversed_background);

                // Mirrors the pending branch, but with the reversed icon, background and text, and
                // no name to insert.
                Drawable icon = ResourceHelpers.GetDrawable(this, Resource.Drawable.ic_flaggy_reversed);
                int iconSize = DisplayHelpers.ConvertDpToPixels(this, 28);
                icon.SetBounds(0, 0, iconSize, iconSize);
                _statusDetailsTextView.SetCompoundDrawables(icon, null, null, null);
                _statusDetailsTextView.CompoundDrawablePadding = (int)this.Resources.GetDimension(Resource.Dimension.compoundDrawablePaddingFiveDp);
            }
        }
        #endregion
    }
}
