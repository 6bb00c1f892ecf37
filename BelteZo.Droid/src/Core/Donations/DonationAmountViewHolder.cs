/*
 * Binds one DonationAmount to a grid cell: the amount text, its currency, a popular badge, and a
 * background and text colour chosen from the item's state. The constructor resolves the three
 * colour and drawable pairs once from the item view's context. FindControls looks up the child
 * views, and SetupControls reads Data and applies the pair that matches its state. A tap on the
 * item view sends Data to the selection command without awaiting it. Cleanup drops the command and
 * the amount view.
 */
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Models.Consts;
using BelteZo.Models.Donations;
using static BelteZo.Core.Helpers.CurrencyHelpers;
using static BelteZo.Droid.Helpers.UIHelpers;

namespace BelteZo.Droid.Core.Donations
{
    public class DonationAmountViewHolder : ViewHolderBase
    {
        #region Data Members

        LinearLayout _backgroundLayout;
        TextView _amountTextView;
        TextView _currencyTextView;
        LinearLayout _popularLayout;

        /// <summary>
        /// Supplied by the adapter and may be null; when it is null, the click chain short-circuits
        /// and a tap does nothing.
        /// </summary>
        IAsyncCommand<DonationAmount> _itemSelectedAsyncCommand;

        /// <summary>
        /// Colour and drawable pairs for the Selected, Available and Unavailable states. They are
        /// resolved once per holder here, so binding does no colour lookups.
        /// </summary>
        Android.Graphics.Color _selectedTextColor;
        int _selectedBackgroundResourceId;

        Android.Graphics.Color _unselectedTextColor;
        int _unselectedBackgroundResourceId;

        Android.Graphics.Color _unavailableTextColor;
        int _unavailableBackgroundResourceId;

        #endregion

        #region Constructors

        public DonationAmountViewHolder(View itemView, IAsyncCommand<DonationAmount> itemSelectedCommand) : base(itemView)
        {
            _itemSelectedAsyncCommand = itemSelectedCommand;

            Android.Content.Context context = itemView.Context;
            // ContextCompat.GetColor returns a packed ARGB int, which is wrapped as a Color so it
            // can be passed to SetTextColor.
            _selectedTextColor = new Android.Graphics.Color(ContextCompat.GetColor(context, Resource.Color.advisor_active));
            _selectedBackgroundResourceId = Resource.Drawable.rounded_corners_selected_donation_background;
            _unselectedTextColor = new Android.Graphics.Color(ContextCompat.GetColor(context, Resource.Color.last_visit_text_color));
            _unselectedBackgroundResourceId = Resource.Drawable.rounded_corners_darker_grey;
            _unavailableTextColor = new Android.Graphics.Color(ContextCompat.GetColor(context, Resource.Color.donation_amount_selected_border_color));
            _unavailableBackgroundResourceId = Resource.Drawable.rounded_corners_unselected_donation_background;
        }

        #endregion

        #region View Holder Members

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _backgroundLayout = view.FindViewById<LinearLayout>(Resource.Id.background_layout);
            _amountTextView = view.FindViewById<TextView>(Resource.Id.amount_text_view);
            _currencyTextView = view.FindViewById<TextView>(Resource.Id.currency_text_view);
            _popularLayout = view.FindViewById<LinearLayout>(Resource.Id.popular_layout);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            if (Data is DonationAmount amount)
            {
                // A null Amount is shown as 0. Only the IntValue part of GetIntAndDecimals(0) is
                // written to the text view.
                string amountText = (amount?.Amount ?? decimal.Zero).GetIntAndDecimals(0).IntValue;
                _amountTextView?.SetText(amountText);

                _currencyTextView?.SetText(amount?.Currency);

                // Starts from the unavailable look, so the Unavailable case, a null State and any
                // state not matched below all render as unavailable.
                var backgroundResourceId = _unavailableBackgroundResourceId;
                var textColor = _unavailableTextColor;

                _popularLayout.SetVisible(amount?.IsPopular ?? false, false);

                switch (amount?.State)
                {
                    case MobileRechargeCreditState.Unavailable:
                        // No changes needed
                        break;
                    case MobileRechargeCreditState.Available:
                        backgroundResourceId = _unselectedBackgroundResourceId;
                        textColor = _unselectedTextColor;
                        break;
                    case MobileRechargeCreditState.Selected:
                        backgroundResourceId = _selectedBackgroundResourceId;
                        textColor = _selectedTextColor;
                        break;
                }

                // Applied after the switch, so exactly one colour pair is set per bind.
                SetupTextAndBackgroundColors(backgroundResourceId, textColor);
            }
        }

        /// <summary>
        /// Only the amount text is cleared here. Currency, colours and badge are set again the next
        /// time SetupControls runs for a DonationAmount.
        /// </summary>
        protected override void ClearControls()
        {
            base.ClearControls();
            _amountTextView?.ClearText();
        }

        protected override void Cleanup()
        {
            // Drops the holder's reference to the selection command before the base cleanup runs.
            _itemSelectedAsyncCommand = null;
            _amountTextView = null;

            base.Cleanup();
        }

        /// <summary>
        /// Data is cast directly, so it must be a DonationAmount when the view is clicked. The
        /// returned task is handed to FireAndForgetSafeAsync instead of being awaited, so the click
        /// handler returns at once.
        /// </summary>
        protected override void OnItemViewClick() => _itemSelectedAsyncCommand
            ?.ExecuteAsync((DonationAmount)Data)
            .FireAndForgetSafeAsync();

        #endregion

        #region Private Functions

        void SetupTextAndBackgroundColors(int backgroundResourceId, Android.Graphics.Color textColor)
        {
            // Without the background layout nothing is recoloured, not even the two text views.
            if (_backgroundLayout == null)
                return;

            _backgroundLayout?.SetBackgroundResource(backgroundResourceId);
            _amountTextView?.SetTextColor(textColor);
            _currencyTextView?.SetTextColor(textColor);
        }

        #endregion
    }
}
