/*
 * Binds one Biller into a row of a beneficiary list. It shows the provider logo, nickname, field
 * value and a delete label, then picks a look for the pay area from IsInquiryAvailable and the
 * biller's AmountDueStatus. The owner supplies two commands: a tap on the row runs the selection
 * command and a tap on the delete container runs the deletion command. Each is given the bound
 * Biller and is not awaited. The state helpers write straight to the views that FindControls
 * looked up, so those lookups have to be done before SetupControls fills the row.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;

namespace BelteZo.Droid.Core.NOL
{
    public class NolRechargeBeneficiaryViewHolder : Base.ViewHolderBase
    {
        /// <summary>
        /// Keeps the context used for images, colours and strings, and the two commands. Either
        /// command may be null, because both are invoked through ?. later.
        /// </summary>
        public NolRechargeBeneficiaryViewHolder(Context context, View itemView, IAsyncCommand<Biller> itemSelectedCommand, IAsyncCommand<Biller> itemDeletedCommand)
            : base(itemView)
        {
            this._context = context;
            this._itemSelectedAsyncCommand = itemSelectedCommand;
            this._itemDeletedAsyncCommand = itemDeletedCommand;
        }

        /// <summary>
        /// Each view is looked up by id once and kept in a field. UIHelpers calls receive these
        /// fields as they are. The state helpers also call SetTextColor and SetBackgroundResource
        /// directly, so they need _payTextView and _cellLinearLayout to be found.
        /// </summary>
        protected override void FindControls(View view)
        {
            base.FindControls(view);

            this._providerImageView = view.FindViewById<AppCompatImageView>(Resource.Id.ProviderImageView);
            this._nickNameTextView = view.FindViewById<TextView>(Resource.Id.NickNameTextView);
            this._fieldValueTextView = view.FindViewById<TextView>(Resource.Id.FieldValueTextView);
            this._deleteContainer = view.FindViewById<LinearLayout>(Resource.Id.DeleteContainer);
            this._payTextView = view.FindViewById<TextView>(Resource.Id.PayTextView);
            this._deleteTextView = view.FindViewById<TextView>(Resource.Id.DeleteTextView);
            this._rightArrowImageView = view.FindViewById<AppCompatImageView>(Resource.Id.RightArrowImageView);
            this._amountDueStatusImageView = view.FindViewById<AppCompatImageView>(Resource.Id.AmountDueStatusImageView);
            this._cellLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.cell_linear_layout);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Pay text, arrow and status icon are hidden at the start of every bind. Each state
            // helper therefore only shows what its own state uses, and a reused row does not keep
            // those three visible from the previous bind.
            UIHelpers.SetVisible(this._payTextView, false);
            UIHelpers.SetVisible(this._rightArrowImageView, false);
            UIHelpers.SetVisible(this._amountDueStatusImageView, false);

            // When Data is not a Biller, null included, the bind ends here with the three views
            // hidden and no text set.
            if (!(this.Data is Biller biller)) return;
            if(biller == null) return;

            ImageHelpers.SetImageResourceEx(this._providerImageView, this._context, biller.ProviderLogoUrl, ImageUrlTypes.Url, 0, 0);
            if (this._providerImageView != null)
            {
                if (!string.IsNullOrWhiteSpace(biller?.ProviderLogoUrl))
                {
                    ImageHelpers.SetImageResourceEx(this._providerImageView, this._context, biller?.ProviderLogoUrl, ImageUrlTypes.Url, 0, 0);
                }
            }

            // BillerField may be null; null is then passed as the field value text.
            UIHelpers.SetText(this._nickNameTextView, biller.NickName);
            UIHelpers.SetText(this._fieldValueTextView, biller.BillerField?.Value);
            UIHelpers.SetText(this._deleteTextView, LocalizationHelpers.GetString("NolCard_DeleteCard"));

            // Only billers that support inquiry get a status-driven look. An AmountDueStatus that
            // matches none of the cases, null included, leaves the pay area hidden.
            if (biller.IsInquiryAvailable)
            {
                switch (biller.AmountDueStatus)
                {
                    case "NOBILL":

                        this.SetupCellForNoBill();

                        break;

                    case "INVALID":

                        this.SetupCellForInvalid();

                        break;

                    case "EXPIRED":

                        this.SetupCellForExpired();

                        break;

                    case "FETCHING":

                        this.SetupCellForChecking();

                        break;

                    case "READY":

                        if (biller.AmountDue != null && (biller.AmountDue?.Amount > 0))
                        {
                          this.SetupCellForNoBill();
                        }
                        else
                        {
                            this.SetupCellForNoBill();
                        }
                        
                        break;
                }
            }
            else
            {
                // Billers without inquiry always show Pay with the arrow, whatever their status.
                this.SetupCellForNonInquiry();
            }
        }

        /// <summary>
        /// Only the nickname text is cleared here; the other views are reset when SetupControls
        /// runs.
        /// </summary>
        protected override void ClearControls()
        {
            base.ClearControls();

            this._nickNameTextView?.ClearText();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The same method group is used here and in UnsubscribeFromViewEvents. Delegates from
            // one method on one target compare equal, so the unbind can match this handler.
            UIHelpers.BindClick(this._deleteContainer, this.DeleteContainerOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(this._deleteContainer, this.DeleteContainerOnClick);

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Data is cast directly, so null Data reaches the command as null. The returned task is
        /// not awaited and is passed through FireAndForgetSafeAsync.
        /// </summary>
        private void DeleteContainerOnClick(object sender, EventArgs e)
        {
            this._itemDeletedAsyncCommand?.ExecuteAsync((Biller)this.Data)
                .FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Releases the selection command and the text and container references before the base
        /// cleanup runs.
        /// </summary>
        protected override void Cleanup()
        {
            this._itemSelectedAsyncCommand = null;

            this._nickNameTextView = null;
            this._fieldValueTextView = null;
            this._deleteContainer = null;
            this._payTextView = null;
            this._deleteTextView = null;

            base.Cleanup();
        }

        /// <summary>
        /// Runs for a tap on the row itself. It uses the same fire-and-forget pattern as delete,
        /// but with the selection command.
        /// </summary>
        protected override void OnItemViewClick()
        {
            this._itemSelectedAsyncCommand?.ExecuteAsync((Biller)this.Data)
                .FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Blue Pay text with the right arrow. This is the look used for NOBILL and for READY.
        /// </summary>
        private void SetupCellForNoBill()
        {
            UIHelpers.SetText(this._payTextView, LocalizationHelpers.GetString("BillPayments_Pay"));
            this._payTextView.SetTextColor(ResourceHelpers.GetColor(this._context, Resource.Color.c3BlueColor));
            ImageHelpers.SetImageResourceEx(this._rightArrowImageView, this._context, Resource.Drawable.ic_right_arrow);
            UIHelpers.SetVisible(this._payTextView, true);
            UIHelpers.SetVisible(this._rightArrowImageView, true);
        }

        private void SetupCellForAmountDue(decimal amount, string currency)
        {
            UIHelpers.SetText(this._payTextView, LocalizationHelpers.GetString("BillPayments_Pay"));
            UIHelpers.SetVisible(this._payTextView, true);
            UIHelpers.SetVisible(this._rightArrowImageView, true);
        }

        /// <summary>
        /// Shows the check-amount text with the arrow. No colour is set, so the text keeps its
        /// current colour.
        /// </summary>
        private void SetupCellForExpired()
        {
            UIHelpers.SetText(this._payTextView, LocalizationHelpers.GetString("BillPayments_CheckAmount"));
            UIHelpers.SetVisible(this._payTextView, true);
            UIHelpers.SetVisible(this._rightArrowImageView, true);
        }

        /// <summary>
        /// Checking icon and grey text. No arrow appears, because SetupControls hid it and this
        /// helper does not show it.
        /// </summary>
        private void SetupCellForChecking()
        {
            ImageHelpers.SetImageResourceEx(this._amountDueStatusImageView, this._context, Resource.Drawable.ic_bill_checking_ellipse);
            UIHelpers.SetVisible(this._amountDueStatusImageView, true);
            UIHelpers.SetText(this._payTextView, LocalizationHelpers.GetString("BillPayments_CheckingWithEllipse"));
            this._payTextView.SetTextColor(ResourceHelpers.GetColor(this._context, Resource.Color.c3LightGreyColor));
            UIHelpers.SetVisible(this._payTextView, true);
        }

        /// <summary>
        /// Warning icon and invalid-details text in the cFD9929 colour, with no arrow. Of the state
        /// helpers, only this one changes the cell background.
        /// </summary>
        private void SetupCellForInvalid()
        {
            ImageHelpers.SetImageResourceEx(this._amountDueStatusImageView, this._context, Resource.Drawable.ic_warning_alert);
            UIHelpers.SetVisible(this._amountDueStatusImageView, true);
            UIHelpers.SetText(this._payTextView, LocalizationHelpers.GetString("BillPayments_InvalidBillDetails"));
            this._payTextView.SetTextColor(ResourceHelpers.GetColor(this._context, Resource.Color.cFD9929));
            UIHelpers.SetVisible(this._payTextView, true);
            _cellLinearLayout.SetBackgroundResource(Resource.Drawable.white_border_white);
        }

        /// <summary>
        /// Pay text and arrow with no colour set, used whenever inquiry is unavailable.
        /// </summary>
        private void SetupCellForNonInquiry()
        {
            UIHelpers.SetText(this._payTextView, LocalizationHelpers.GetString("BillPayments_Pay"));
            UIHelpers.SetVisible(this._rightArrowImageView, true);
            UIHelpers.SetVisible(this._payTextView, true);
        }

        /// <summary>
        /// Commands supplied by the owner; either may be null.
        /// </summary>
        private IAsyncCommand<Biller> _itemSelectedAsyncCommand;
        private IAsyncCommand<Biller> _itemDeletedAsyncCommand;

        private Context _context;

        private AppCompatImageView _providerImageView;
        private TextView _nickNameTextView;
        private TextView _fieldValueTextView;
        private LinearLayout _deleteContainer;
        private TextView _payTextView;
        private TextView _deleteTextView;
        private AppCompatImageView _rightArrowImageView;
        private AppCompatImageView _amountDueStatusImageView;
        private LinearLayout _cellLinearLayout;
    }
}
