/*
 * Screen where the user either types a donation amount or picks one from a four-column grid of
 * preset amounts. Typed text is reformatted on every change, parsed, and pushed to the view
 * model's update command. View-model property changes flow back to rebuild the grid, rewrite the
 * text field, or show and hide the grid with its divider. The grid's layout manager and spacing
 * are set once in SetupControls. Each DonationAmounts change builds a new DonationAmountsAdapter
 * whose cell width is derived from the display width.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Donations;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.MobileRecharge.LocalRecharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Donations
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EnterDonationAmountActivity : ActivityBase<EnterDonationAmountViewModel>
    {

        #region Constants

        /// <summary>
        /// Column count shared by the layout manager, the item decoration and CalculateCellSize, so
        /// all three agree on the grid shape.
        /// </summary>
        const int AmountsGridSpanCount = 4;
        /// <summary>
        /// Cell gap, which CalculateCellSize converts from dp to pixels.
        /// </summary>
        const int AmountsGridCellSpacing = 10;

        #endregion

        #region Data Members

        TextView _titleTextView;
        TextView _declarationTextView;
        TextView _dividerTextView;

        TextInputLayoutEx _amountEditTextLayout;
        EditTextEx _amountEditText;

        RecyclerView _donationAmountsRecyclerView;
        GridSpacingItemDecoration _amountsItemDecoration;
        LinearLayout _dividerView;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.enter_donation_amount_activity;

        #endregion

        #region ActivityBase Members

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.title_text_view);
            _declarationTextView = FindViewById<TextView>(Resource.Id.declaration_text_view);

            _amountEditTextLayout = FindViewById<TextInputLayoutEx>(Resource.Id.amount_edit_text_layout);
            _amountEditText = FindViewById<EditTextEx>(Resource.Id.amount_edit_text);

            _donationAmountsRecyclerView = FindViewById<RecyclerView>(Resource.Id.donation_amounts_recycler_view);

            _dividerTextView = FindViewById<TextView>(Resource.Id.divider_text_view);
            _dividerView = FindViewById<LinearLayout>(Resource.Id.divider_view);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            ContinueButton.SetText(LocalizationHelpers.GetString("Donate"));

            _titleTextView.SetText(LocalizationHelpers.GetString("Donation_Title"));
            _declarationTextView.SetText(LocalizationHelpers.GetString("Donation_Declaration"));

            // The suffix is fixed to AED here, independent of the Currency carried by each
            // DonationAmount in the grid.
            _amountEditText.SetSuffix(this, "AED");
            _amountEditText.SetHint(LocalizationHelpers.GetString("Donation_Amount_TextField_Hint"));

            _dividerTextView.SetText(LocalizationHelpers.GetString("Or"));

            SetupAmountsRecyclerView();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The layout's own events are subscribed before the handler is attached;
            // UnsubscribeFromViewEvents undoes both in reverse order.
            if (_amountEditTextLayout != null)
            {
                _amountEditTextLayout.SubscribeToViewEvents();
                _amountEditTextLayout.TextChanged += AmountTextChanged;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_amountEditTextLayout != null)
            {
                _amountEditTextLayout.TextChanged -= AmountTextChanged;
                _amountEditTextLayout.UnsubscribeFromViewEvents();
            }

            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(EnterDonationAmountViewModel.DonationAmounts):
                    UpdateDonationAmounts();
                    break;
                case nameof(EnterDonationAmountViewModel.DonationAmount):
                    UpdateEditTextWithDonationAmount();
                    break;
                case nameof(EnterDonationAmountViewModel.IsDonationAmountSelectionEnabled):
                    // The grid and the divider are shown or hidden together.
                    SetDonationsAmountsVisibility(ViewModel.IsDonationAmountSelectionEnabled);
                    break;
            }
        }

        void SetDonationsAmountsVisibility(bool isEnabled)
        {
            _donationAmountsRecyclerView.SetVisible(isEnabled, false);
            _dividerView.SetVisible(isEnabled, false);
        }

        void UpdateEditTextWithDonationAmount()
        {
            if (_amountEditText != null)
            {
                // A null DonationAmount writes 0. Both values go through decimal.ToString, which
                // follows the current culture.
                _amountEditText.Text = ViewModel?.DonationAmount is decimal donationAmount ? donationAmount.ToString() : decimal.Zero.ToString();
            }
        }

        void AmountTextChanged(object sender, string e)
        {
            if (_amountEditTextLayout?.EditText != null)
            {
                // The handler detaches itself while it rewrites the text, so that its own SetText
                // does not re-enter this handler. It reattaches right after.
                _amountEditTextLayout.TextChanged -= AmountTextChanged;
                // Rewrites the typed text through CurrencyHelpers.GetFormattedAmountWithDecimals,
                // passing 2 as the decimals argument.
                _amountEditTextLayout.SetText(CurrencyHelpers.GetFormattedAmountWithDecimals(_amountEditTextLayout.EditText.Text, 2));
                // Moves the cursor to the end of the replaced text, so typing continues after the
                // last character.
                _amountEditTextLayout.EditText.SetSelection(_amountEditTextLayout.EditText.Text.Length);
                _amountEditTextLayout.TextChanged += AmountTextChanged;

                // The return value is ignored, so text that does not parse, for example an empty
                // field, sends 0 to the view model.
                decimal.TryParse(_amountEditTextLayout.EditText.Text, out var result);

                // If ViewModel or the command is null, nothing is sent. Otherwise the task is
                // passed to FireAndForgetSafeAsync instead of being awaited.
                ViewModel?.UpdateDonationAmountCommandAsync?.ExecuteAsync(result).FireAndForgetSafeAsync();
            }
        }

        void SetupAmountsRecyclerView()
        {
            if (_donationAmountsRecyclerView == null)
                return;

            // Vertical grid with AmountsGridSpanCount columns; this is replaced on every call.
            var gridLayoutManager = new GridLayoutManager(this, AmountsGridSpanCount, LinearLayoutManager.Vertical, false);

            _donationAmountsRecyclerView.SetLayoutManager(gridLayoutManager);

            // The decoration is added only once. RecyclerView keeps every added decoration, so
            // repeated calls would stack the spacing.
            if (_amountsItemDecoration == null)
            {
                _amountsItemDecoration = new GridSpacingItemDecoration(this, AmountsGridSpanCount, AmountsGridCellSpacing, false);
                _donationAmountsRecyclerView.AddItemDecoration(_amountsItemDecoration);
            }
        }

        // The width of the cell that holds each of the donation amounts.
        int CalculateCellSize()
        {
            // Uses the display width rather than the RecyclerView's measured width, so the result
            // does not depend on the list having been laid out.
            var displaySize = DisplayHelpers.GetDisplaySize(this);
            int displayWidth = displaySize.Width;

            // Casts to LinearLayout.LayoutParams, so the RecyclerView's parent must be a
            // LinearLayout or this cast throws.
            var layoutParams = (LinearLayout.LayoutParams)_donationAmountsRecyclerView.LayoutParameters;
            int cardViewContainerSideMargin = layoutParams.LeftMargin + layoutParams.RightMargin;
            int recyclerViewContainerSidePadding = _donationAmountsRecyclerView.PaddingLeft + _donationAmountsRecyclerView.PaddingRight;
            int totalSideMargin = cardViewContainerSideMargin + recyclerViewContainerSidePadding;

            int offerCellHorizontalSpacing = DisplayHelpers.ConvertDpToPixelsByXdpi(this, AmountsGridCellSpacing);

            int availableWidth = displayWidth - totalSideMargin;
            // Three gaps sit between four columns. Example: a 1080 px display with 40 px of
            // margins and padding, and 10 dp converting to 27 px, gives (1040 - 81) / 4 = 239 px
            // after integer division.
            return (availableWidth - offerCellHorizontalSpacing * (AmountsGridSpanCount - 1)) / AmountsGridSpanCount;
        }

        void UpdateDonationAmounts()
        {
            if (_donationAmountsRecyclerView == null)
                return;

            // A new adapter is created on every update, so the cell size is recalculated and the
            // previous adapter is replaced.
            var adapter = new DonationAmountsAdapter(this, CalculateCellSize());
            adapter.SetData(ViewModel?.DonationAmounts, ViewModel?.SelectDonationAmountAsyncCommand);
            _donationAmountsRecyclerView.SetAdapter(adapter);
        }

        #endregion
    }
}
