/*
 * Shows the view model's credit amounts in a four-column grid with a Continue button.
 * SetupControls installs the grid layout manager and the spacing decoration and sets localized
 * texts. UpdateBindings and property changes then refresh the button and rebuild the grid. Each
 * UpdateCredits call creates a new TransactionAmountAdapter sized by CalculateCellSize from the
 * current screen width, and gives it the credits and the selection command. UpdateContinueButton
 * enables the button only when the view model is not busy and can continue; a click runs
 * ContinueAsyncCommand without awaiting it.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.MobileRecharge.LocalRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.MobileRecharge.LocalRecharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.Recharge
{
    public class LocalRechargeSelectCreditFragment : FragmentBase<LocalRechargeSelectCreditViewModel>
    {
        #region Control

        private RecyclerView _creditsRecyclerView;
        private GridSpacingItemDecoration _amountsItemDecoration;
        /// <summary>
        /// Column count shared by the layout manager, the decoration and CalculateCellSize, so
        /// changing it here keeps all three in step.
        /// </summary>
        private const int AmountsGridSpanCount = 4;
        /// <summary>
        /// Gap between cells in dp, passed to the decoration and converted to pixels in
        /// CalculateCellSize.
        /// </summary>
        private const int AmountsGridCellSpacing = 10;
        private ButtonWithSpinner _continueButton;
        private TextView _selectAmountTextView;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.LocalRechargeSelectCreditLayout;

        protected override bool ManualStart => true;

        #endregion

        #region Methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _creditsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.mobileRechargeSelect_AmountsRecyclerView);
            _continueButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.continueButton);
            _selectAmountTextView = view.FindViewById<TextView>(Resource.Id.mobileRechargeSelect_AmountTextView);
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdateContinueButton();
            UpdateCredits();
        }

        protected override void SetupControls(View view)
        {
            SetupCreditsRecyclerView();
            UIHelpers.SetText(_continueButton, LocalizationHelpers.GetString("Next"));
            UIHelpers.SetText(_selectAmountTextView, LocalizationHelpers.GetString("MobileRecharge_Details_SelectAmount"));
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_continueButton != null)
            {
                _continueButton.Click += ContinueButtonOnClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_continueButton != null)
            {
                _continueButton.Click -= ContinueButtonOnClick;
            }

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Here the enabled state follows CanContinue alone, after the base busy handling has run.
        /// </summary>
        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);
            if (_continueButton != null)
            {
                UIHelpers.SetEnabled(_continueButton, ViewModel?.CanContinue);
            }
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // A Credits change rebuilds the whole grid, while CanContinue or IsBusy changes only
            // touch the button.
            if (propertyName == nameof(ViewModel.Credits))
            {
                UpdateCredits();
            }
            else if (propertyName == nameof(ViewModel.CanContinue) || propertyName == nameof(ViewModel.IsBusy))
            {
                UpdateContinueButton();
            }
        }

        private void UpdateContinueButton()
        {
            // A missing view model counts as not busy and unable to continue, so the button ends
            // up disabled.
            var isBusy = ViewModel?.IsBusy ?? false;
            var canContinue = ViewModel?.CanContinue ?? false;
            if (_continueButton != null)
            {
                UIHelpers.SetEnabled(_continueButton, !isBusy && canContinue);
            }
        }

        private void SetupCreditsRecyclerView()
        {
            if (_creditsRecyclerView == null)
            {
                return;
            }

            // Vertical grid of AmountsGridSpanCount columns, laid out in normal rather than
            // reversed order.
            GridLayoutManager gridLayoutManager =
                new GridLayoutManager(Activity, AmountsGridSpanCount, GridLayoutManager.Vertical, false);
            _creditsRecyclerView.SetLayoutManager(gridLayoutManager);

            if (_amountsItemDecoration == null)
            {
                _amountsItemDecoration = new GridSpacingItemDecoration(Activity, AmountsGridSpanCount,
                                                                       AmountsGridCellSpacing, false);
                _creditsRecyclerView.AddItemDecoration(_amountsItemDecoration);
            }
        }

        /// <summary>
        /// Cell width = (screen width − recycler margins − recycler padding − three gaps) / 4. For
        /// example, a 1080 px screen with 40 px of margins, 20 px of padding and 30 px per gap
        /// gives (1080 − 60 − 90) / 4 = 232 px, because integer division drops the remainder.
        /// </summary>
        private int CalculateCellSize()
        {
            DisplaySize displaySize = DisplayHelpers.GetDisplaySize(Activity);
            int screenWidth = displaySize.Width;
            // The cast requires the RecyclerView's layout parameters to be LinearLayout ones; any
            // other parent layout throws InvalidCastException.
            LinearLayout.LayoutParams layoutParams =
                (LinearLayout.LayoutParams)_creditsRecyclerView.LayoutParameters;
            int layoutParamsLeftRightMargin = layoutParams.LeftMargin + layoutParams.RightMargin;
            int recyclerViewLeftRightPadding = _creditsRecyclerView.PaddingLeft + _creditsRecyclerView.PaddingRight;
            int leftAndRightTotalMargin = layoutParamsLeftRightMargin + recyclerViewLeftRightPadding;
            // The gap is converted with ConvertDpToPixelsByXdpi, so the value subtracted per gap is
            // whatever that helper returns for AmountsGridCellSpacing.
            int buttonMarginSize = DisplayHelpers.ConvertDpToPixelsByXdpi(Activity, AmountsGridCellSpacing);
            int totalButtonMargins = buttonMarginSize * (AmountsGridSpanCount - 1);

            return (screenWidth - leftAndRightTotalMargin - totalButtonMargins) / AmountsGridSpanCount;
        }

        private void ContinueButtonOnClick(object sender, EventArgs e)
        {
            // Copied locally before the null check; execution is not awaited and errors go to the
            // view model's ErrorHandler.
            var continueCommand = ViewModel?.ContinueAsyncCommand;
            if (continueCommand == null)
            {
                return;
            }

            TaskUtilities.FireAndForgetSafeAsync(continueCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        private void UpdateCredits()
        {
            if (_creditsRecyclerView == null)
            {
                return;
            }

            // A new adapter is made on every call, so the cell size is recomputed on each credits
            // change and the previous adapter is replaced.
            TransactionAmountAdapter adapter = new TransactionAmountAdapter(Activity, CalculateCellSize());
            // Null credits or a null command are forwarded as they are.
            adapter.SetData(ViewModel?.Credits, ViewModel?.SelectCreditAsyncCommand);
            _creditsRecyclerView.SetAdapter(adapter);
        }

        #endregion
    }
}
