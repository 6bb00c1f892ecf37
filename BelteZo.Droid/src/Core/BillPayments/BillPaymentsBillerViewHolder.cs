/*
 * Binds one Biller to a bill-payments list row and picks which status layout the row shows.
 * FindControls caches the row's views and, on its first call only, saves the layout's own text
 * colours and background. SetupControls hides every status view and restores those saved defaults.
 * It then fills the logo, nickname and field value, and calls one SetupCellFor method based on the
 * provider code, IsInquiryAvailable and AmountDueStatus. A tap on the row runs the selected
 * command with the bound Biller, and a tap on the delete container runs the deleted command;
 * neither call is awaited.
 */
using System;
using Android.Content;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.BillPayments;
using Debug = System.Diagnostics.Debug;
using View = Android.Views.View;

namespace BelteZo.Droid.Core.BillPayments
{
    /// <summary>
    /// Row holder for a Biller; the two commands come from the constructor and are each run with
    /// Data cast to Biller.
    /// </summary>
    public class BillPaymentsBillerViewHolder : ViewHolderBase
    {
        private AndroidX.AppCompat.Widget.AppCompatImageView? _providerImageView;
        private TextView? _nickNameTextView;
        private TextView? _fieldValueTextView;
        private TextView? _amountTextView;
        private LinearLayout? _deleteContainer;
        private TextView? _payTextView;
        private TextView? _amountDetailTextView;
        private TextView? _deleteTextView;
        private AndroidX.AppCompat.Widget.AppCompatImageView? _rightArrowImageView;
        private AndroidX.AppCompat.Widget.AppCompatImageView? _amountDueStatusImageView;
        private LinearLayout? _cellLinearLayout;
        /// <summary>
        /// Layout defaults captured once in FindControls and put back in SetupControls, so colours
        /// or a background set by one status do not stay on a recycled row that shows another
        /// status.
        /// </summary>
        private Android.Content.Res.ColorStateList? _defaultAmountTextColors;
        private Android.Content.Res.ColorStateList? _defaultPayTextColors;
        private Android.Graphics.Drawables.Drawable? _defaultCellBackground;
        private bool _defaultsSaved;

        /// <summary>
        /// Either command may be null, in which case the matching tap does nothing.
        /// </summary>
        private IAsyncCommand<Biller>? _itemSelectedAsyncCommand;
        private IAsyncCommand<Biller>? _itemDeletedAsyncCommand;

        private Context? _context;

        public BillPaymentsBillerViewHolder(Context? context, View itemView, IAsyncCommand<Biller>? itemSelectedCommand, IAsyncCommand<Biller>? itemDeletedCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
            _itemDeletedAsyncCommand = itemDeletedCommand;
        }

        protected override void FindControls(View? view)
        {
            base.FindControls(view);

            _providerImageView = view?.FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.provider_logo_image_view);

            _nickNameTextView = view?.FindViewById<TextView>(Resource.Id.nick_name);
            _amountTextView = view?.FindViewById<TextView>(Resource.Id.amount);
            _fieldValueTextView = view?.FindViewById<TextView>(Resource.Id.field_value);

            _deleteContainer = view?.FindViewById<LinearLayout>(Resource.Id.delete_container);

            _payTextView = view?.FindViewById<TextView>(Resource.Id.pay_cta);
            _amountDetailTextView = view?.FindViewById<TextView>(Resource.Id.amount_details);
            _deleteTextView = view?.FindViewById<TextView>(Resource.Id.delete_text);
            _rightArrowImageView = view?.FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.right_arrow);
            _amountDueStatusImageView = view?.FindViewById<AndroidX.AppCompat.Widget.AppCompatImageView>(Resource.Id.amount_due_status);
            _cellLinearLayout = view?.FindViewById<LinearLayout>(Resource.Id.root_container);

            // FindControls runs on every bind, so the layout's colours and background are kept
            // from the first bind only, before any state has changed them.
            if (!_defaultsSaved)
            {
                _defaultAmountTextColors = _amountTextView?.TextColors;
                _defaultPayTextColors = _payTextView?.TextColors;
                _defaultCellBackground = _cellLinearLayout?.Background;
                _defaultsSaved = true;
            }
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Each status view starts hidden, and every SetupCellFor method shows only the views
            // its status needs, so nothing shown for a row's previous biller carries over.
            _amountTextView.SetVisible(false, false);
            _amountDetailTextView.SetVisible(false, false);
            _payTextView.SetVisible(false, false);
            _rightArrowImageView.SetVisible(false, false);
            _amountDueStatusImageView.SetVisible(false, false);
            // The guards keep the current colour when no default was captured, for example when
            // the view was not found on the first bind.
            if (_defaultAmountTextColors != null)
            {
                _amountTextView?.SetTextColor(_defaultAmountTextColors);
            }
            if (_defaultPayTextColors != null)
            {
                _payTextView?.SetTextColor(_defaultPayTextColors);
            }
            if (_cellLinearLayout != null)
            {
                _cellLinearLayout.Background = _defaultCellBackground;
            }

            // Without a Biller in Data the row stays in the reset state with every status view
            // hidden.
            if (!(Data is Biller biller))
            {
                return;
            }

            ImageHelpers.SetImageResourceEx(_providerImageView, _context, biller.ProviderLogoUrl, ImageUrlTypes.Url, 0, 0, false);

            // Falls back to the bundled biller drawable when the logo URL is null, empty or
            // whitespace.
            if (_providerImageView != null)
            {
                if (!string.IsNullOrWhiteSpace(biller?.ProviderLogoUrl))
                {
                    ImageHelpers.SetImageResourceEx(_providerImageView, _context, biller?.ProviderLogoUrl, ImageUrlTypes.Url, 0, 0, false);
                }
                else
                {
                    ImageHelpers.SetImageResourceEx(_providerImageView, _context, Resource.Drawable.img_biller_top, 0, 0);
                }
            }

            _nickNameTextView.SetText(biller.NickName);
            _fieldValueTextView.SetText(biller.BillerField?.Value);
            _deleteTextView.SetText(LocalizationHelpers.GetString("BillPayments_DeleteBill"));

            // One fixed provider code takes this branch ahead of any inquiry status. A null
            // provider code gives null, which is not equal to true, so it goes to the else branch.
            if (biller?.ProviderCode?.EqualsCI("784000000000011") == true)
            {
                SetupCellForSalik(biller);
            }
            else
            {
                if (biller!.IsInquiryAvailable)
                {
                    // A status not listed here matches no case, so the row shows only logo,
                    // nickname, field value and delete text. Example: READY with AmountDue 12.5
                    // and currency "AED" matches the guarded case and shows "AED 12.50"; READY
                    // with 0 or a null AmountDue matches the plain READY case and shows the
                    // not-due layout.
                    switch (biller.AmountDueStatus)
                    {
                        case "NOBILL":
                            SetupCellForNoBill();
                            break;
                        case "INVALID":
                            SetupCellForInvalid();
                            break;
                        case "FETCHING":
                            SetupCellForChecking();
                            break;
                        // The guarded READY case sits before the plain one, which then only
                        // catches READY without a positive amount.
                        case "READY" when biller.AmountDue != null && biller.AmountDue.Amount > Decimal.Zero:
                            SetupCellForAmountDue(biller.AmountDue.Amount, biller.AmountDue.Currency);
                            break;
                        case "READY":
                            SetupCellForNoBill();
                            break;
                        case "EXPIRED":
                            SetupCellForExpired();
                            break;
                    }
                }
                else
                {
                    SetupCellForNonInquiry();
                }
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            _nickNameTextView?.ClearText();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Uses the same method reference that UnsubscribeFromViewEvents removes, so the
            // handler can be detached.
            _deleteContainer.BindClick(DeleteContainerOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Detaches before the base call, which is the reverse of the subscribe order.
            _deleteContainer.UnbindClick(DeleteContainerOnClick);
            base.UnsubscribeFromViewEvents();
        }

        private void DeleteContainerOnClick(object? sender, EventArgs e)
        {
            // Casts Data to Biller and hands the task to FireAndForgetSafeAsync without awaiting
            // it, so the click handler returns at once.
            _itemDeletedAsyncCommand?.ExecuteAsync((Biller)Data!).FireAndForgetSafeAsync();
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;

            _nickNameTextView = null;
            _fieldValueTextView = null;
            _deleteContainer = null;
            _payTextView = null;
            _deleteTextView = null;
            _amountDetailTextView = null;

            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            _itemSelectedAsyncCommand?.ExecuteAsync((Biller)Data!).FireAndForgetSafeAsync();
        }

        /// <summary>
        /// The balance line, in red and labelled as a balance, appears only when
        /// ProviderBalanceAmount is set; for example currency "AED" with amount 7 shows "AED 7.00".
        /// The Pay text and arrow are shown in every case.
        /// </summary>
        private void SetupCellForSalik(Biller biller)
        {
            if (biller?.ProviderBalanceAmount != null)
            {
                _amountTextView.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.primary_red));
                _amountTextView.SetText($"{biller.ProviderBalanceAmount.Currency} {biller?.ProviderBalanceAmount.Amount:0.00}");
                _amountDetailTextView.SetText(LocalizationHelpers.GetString("BillPayments_Balance"));

                _amountTextView.SetVisible(true, false);
                _amountDetailTextView.SetVisible(true, false);
            }

            _payTextView.SetText(LocalizationHelpers.GetString("BillPayments_Pay"));

            _payTextView.SetVisible(true, false);
            _rightArrowImageView.SetVisible(true, false);
        }

        private void SetupCellForNoBill()
        {
            // This state and the checking and invalid states set their own text colours; the
            // other states use the layout colours restored in SetupControls.
            _amountTextView.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.gray_lite_98_color));
            _amountTextView.SetText(LocalizationHelpers.GetString("BillPayments_NotDue"));
            _payTextView.SetText(LocalizationHelpers.GetString("BillPayments_Pay"));
            _payTextView.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.gray_dark_33_color));

            ImageHelpers.SetImageResourceEx(_rightArrowImageView, _context, Resource.Drawable.go_next_ic, 0, 0);

            _amountTextView.SetVisible(true, false);
            _payTextView.SetVisible(true, false);
            _rightArrowImageView.SetVisible(true, false);
        }

        /// <summary>
        /// Two fixed decimals, e.g. 150.5 with "AED" shows "AED 150.50". The text colour is the
        /// layout default restored in SetupControls.
        /// </summary>
        private void SetupCellForAmountDue(decimal amount, string currency)
        {
            _amountTextView.SetText($"{currency} {amount:0.00}");
           _amountDetailTextView?.SetText(LocalizationHelpers.GetString("BillPayments_ToPayDetail"));
            _payTextView.SetText(LocalizationHelpers.GetString("BillPayments_Pay"));

            _amountTextView.SetVisible(true, false);
            _amountDetailTextView.SetVisible(true, false);
            _payTextView.SetVisible(true, false);
            _rightArrowImageView.SetVisible(true, false);
        }

        /// <summary>
        /// Shows only the check-amount prompt and the arrow; no amount is displayed.
        /// </summary>
        private void SetupCellForExpired()
        {
            _payTextView.SetText(LocalizationHelpers.GetString("BillPayments_CheckAmount"));

            _payTextView.SetVisible(true, false);
            _rightArrowImageView.SetVisible(true, false);
        }

        /// <summary>
        /// Shows the checking icon and a greyed prompt; the arrow stays hidden.
        /// </summary>
        private void SetupCellForChecking()
        {
            ImageHelpers.SetImageResourceEx(_amountDueStatusImageView, _context, Resource.Drawable.amount_checking_ic, 0, 0);

            _amountDueStatusImageView.SetVisible(true, false);
            _payTextView.SetText(LocalizationHelpers.GetString("BillPayments_CheckingWithEllipse"));
            _payTextView.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.gray_lite_98_color));

            _payTextView.SetVisible(true, false);
        }

        /// <summary>
        /// Shows the unknown-service icon and a red message. The arrow stays hidden.
        /// </summary>
        private void SetupCellForInvalid()
        {
            ImageHelpers.SetImageResourceEx(_amountDueStatusImageView, _context, Resource.Drawable.service_unknown_ic, 0, 0);

            _amountDueStatusImageView.SetVisible(true, false);
            _payTextView.SetText(LocalizationHelpers.GetString("BillPayments_InvalidBillDetails"));
            _payTextView.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.red_color));

            _payTextView.SetVisible(true, false);
            // Only the invalid state sets this bordered background; SetupControls restores the
            // layout background for the other states.
            _cellLinearLayout.SetBackgroundResource(Resource.Drawable.list_rounded_ripple_with_border);
        }

        /// <summary>
        /// Billers without inquiry show only the Pay text and the arrow, with no amount.
        /// </summary>
        private void SetupCellForNonInquiry()
        {
            _payTextView.SetText(LocalizationHelpers.GetString("BillPayments_Pay"));

            _rightArrowImageView.SetVisible(true, false);
            _payTextView.SetVisible(true, false);
        }
    }
}
