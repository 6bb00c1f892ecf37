/*
 * Shows the list of saved beneficiaries for a direct transfer, together with numbered tips and
 * extra beneficiary options, or an empty-state panel when there are no beneficiaries. Three
 * recycler views get their layout managers and spacing decorators once, in SetupControls, and
 * UpdateBindings then fills them by building new adapters from the view model's Tips,
 * Beneficiaries and BeneficiaryOptions. When Beneficiaries changes, the list, the options and the
 * container visibility are all rebuilt; a change to Tips rebuilds only the tips. Adding a
 * beneficiary from the button or from an option row runs the same AddBeneficiaryAsyncCommand, and
 * the view model's busy state drives the list's progress indicator.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MoneyTransfer.DirectTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;
using System;

namespace BelteZo.Droid.Core.MoneyTransfer.DirectTransfer
{
    public class DirectTransferBeneficiariesFragment : FragmentBase<BelteZo.Core.Modules.MoneyTransfer.DirectTransfer.DirectTransferBeneficiariesViewModel>
    {
        /// <summary>
        /// Each recycler view has its own OffsetDecorator field, so the null check in its setup
        /// method adds the decorator only once.
        /// </summary>
        private NestedRecyclerView _tipsRecyclerView;
        private OffsetDecorator _tipsOffsetDecorator;
        private NestedRecyclerView _beneficiariesRecyclerView;
        private OffsetDecorator _beneficiariesOffsetDecorator;
        private NestedRecyclerView _beneficiaryOptionsRecyclerView;
        private OffsetDecorator _beneficiaryOptionsOffsetDecorator;
        private TextView _selectBeneficiaryTextView;
        private ElriFen _beneficiariesProgressBar;
        private LinearLayout _beneficiariesContainer;
        private LinearLayout _noBeneficiariesContainer;
        private ButtonWithSpinner _addBeneficiaryButton;
        private AppCompatImageView _questionImageView;
        private TextView _noBeneficiariesTextView;
        private AppCompatImageView _noBeneficiariesImageView;
        private TextView _separatorTextView;

        protected override int LayoutId => Resource.Layout.fragment_money_transfer_direct_beneficiaries;

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _tipsRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.tipsRecyclerView);
            _selectBeneficiaryTextView = view.FindViewById<TextView>(Resource.Id.selectBeneficiaryTextView);
            _beneficiariesRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.beneficiariesRecyclerView);
            _beneficiaryOptionsRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.beneficiaryOptionsRecyclerView);
            _beneficiariesProgressBar = view.FindViewById<ElriFen>(Resource.Id.beneficiariesProgressBar);
            _beneficiariesContainer = view.FindViewById<LinearLayout>(Resource.Id.beneficiariesContainer);
            _noBeneficiariesContainer = view.FindViewById<LinearLayout>(Resource.Id.noBeneficiariesContainer);
            _addBeneficiaryButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.addBeneficiaryButton);
            // This image is looked up in the host activity rather than in the fragment's own view,
            // because it is part of the activity's layout.
            _questionImageView = ((global::Android.App.Activity)Activity).FindViewById<AppCompatImageView>(Resource.Id.questionImageView);
            _noBeneficiariesTextView = view.FindViewById<TextView>(Resource.Id.noBeneficiariesTextView);
            _noBeneficiariesImageView = view.FindViewById<AppCompatImageView>(Resource.Id.noBeneficiariesImageView);
            _separatorTextView = view.FindViewById<TextView>(Resource.Id.separatorTextView);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            UIHelpers.SetText(_selectBeneficiaryTextView, LocalizationHelpers.GetString("Select_Beneficiary"));
            UIHelpers.SetText(_noBeneficiariesTextView, $"{LocalizationHelpers.GetString("C3ToC3_Card_Title")}!");
            // The activity's question icon is hidden while this fragment is shown.
            UIHelpers.SetVisible(_questionImageView, false, false);
            UIHelpers.SetText(_addBeneficiaryButton, LocalizationHelpers.GetString("AddBeneficiary"));
            ImageHelpers.SetImageResourceEx(_noBeneficiariesImageView, Activity, Resource.Drawable.beneficiary_empty_state_ic, 0, 0);
            // Container visibility is set before any data is bound, and the recycler views get
            // layout managers here so the adapters assigned later in UpdateBindings have something
            // to lay them out.
            SetContainersVisility();
            SetupTipsRecyclerView();            
            SetupBeneficiariesRecyclerView();
            SetupBeneficiaryOptionsRecyclerView();            

            UIHelpers.SetText(_separatorTextView, LocalizationHelpers.GetString("Or"));
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // Rebuilds everything the fragment shows from the current view model: which container
            // is visible, the beneficiary list, the options and the tips.
            SetContainersVisility();
            UpdateBeneficiaries();
            UpdateBeneficiariesOptions();
            UpdateTips();
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);
            // The progress indicator follows the busy state passed in, including a null value.
            _beneficiariesProgressBar?.Show(isBusy);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // Adds this handler each time the base subscribe pass runs.
            _addBeneficiaryButton.Click += AddBeneficiaryButtonOnClick;
        }
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                // A Tips change rebuilds only the tips list; a Beneficiaries change also redraws
                // the options and switches between the list and the empty-state panel.
                case nameof(ViewModel.Tips):
                    UpdateTips();
                    break;
                case nameof(ViewModel.Beneficiaries):
                    UpdateBeneficiaries();
                    // The options adapter is rebuilt here as well, even though its data comes from
                    // BeneficiaryOptions rather than from Beneficiaries.
                    UpdateBeneficiariesOptions();
                    SetContainersVisility();
                    break;
            }
        }

        private void SetupTipsRecyclerView()
        {
            if (_tipsRecyclerView == null)
            {
                return;
            }

            var layoutManager = new LinearLayoutManager(Activity);
            _tipsRecyclerView?.SetLayoutManager(layoutManager);

            // Guarding on the stored decorator keeps repeated setup calls from stacking extra
            // spacing on the items.
            if (_tipsOffsetDecorator == null)
            {
                _tipsOffsetDecorator = new OffsetDecorator(Activity, 3);
                _tipsRecyclerView?.AddItemDecoration(_tipsOffsetDecorator);
            }
        }

        private void AddBeneficiaryButtonOnClick(object sender, EventArgs e)
        {
            // Runs the add-beneficiary command with no parameter and sends any failure to the view
            // model's ErrorHandler instead of letting it escape the click handler.
            ViewModel?.AddBeneficiaryAsyncCommand?.ExecuteAsync(default).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateTips()
        {
            // The update is skipped when the tips list is empty; a null Tips list does not hit
            // this early return, because null compared with 0 is false, and the adapter then
            // receives null.
            if (_tipsRecyclerView == null || ViewModel.Tips?.Count == 0)
            {
                return;
            }

            // A new adapter replaces the old one on each call instead of the old adapter's data
            // being updated.
            var tipsAdapter = new NumberedInstructionTipsAdapter(Activity, ViewModel?.Tips);

            _tipsRecyclerView?.SetAdapter(tipsAdapter);
        }

        private void SetupBeneficiariesRecyclerView()
        {
            if (_beneficiariesRecyclerView == null)
            {
                return;
            }

            // Same setup pattern as the tips list: a vertical linear layout and a single spacing
            // decorator with argument 3.
            var layoutManager = new LinearLayoutManager(Activity);
            _beneficiariesRecyclerView.SetLayoutManager(layoutManager);

            if (_beneficiariesOffsetDecorator == null)
            {
                _beneficiariesOffsetDecorator = new OffsetDecorator(Activity, 3);
                _beneficiariesRecyclerView.AddItemDecoration(_beneficiariesOffsetDecorator);
            }
        }

        private void SetupBeneficiaryOptionsRecyclerView()
        {
            if (_beneficiaryOptionsRecyclerView == null)
            {
                return;
            }

            // Same setup pattern again, for the options list.
            var layoutManager = new LinearLayoutManager(Activity);

            _beneficiaryOptionsRecyclerView.SetLayoutManager(layoutManager);

            if (_beneficiaryOptionsOffsetDecorator == null)
            {
                _beneficiaryOptionsOffsetDecorator = new OffsetDecorator(Activity, 3);
                _beneficiaryOptionsRecyclerView.AddItemDecoration(_beneficiaryOptionsOffsetDecorator);
            }
        }

        private void UpdateBeneficiariesOptions()
        {
            if (_beneficiaryOptionsRecyclerView == null)
            {
                return;
            }

            // The option rows get AddBeneficiaryAsyncCommand, so choosing an option starts the
            // same flow as the add button.
            var beneficiaryOptionsAdapter = new BeneficiaryOptionsAdapter(Activity);
            beneficiaryOptionsAdapter.SetData(ViewModel?.BeneficiaryOptions, ViewModel?.AddBeneficiaryAsyncCommand);
            _beneficiaryOptionsRecyclerView.SetAdapter(beneficiaryOptionsAdapter);
        }

        private void UpdateBeneficiaries()
        {
            if (_beneficiariesRecyclerView == null)
            {
                return;
            }

            // A fresh adapter is created per update. Select and delete are bound to the view
            // model's commands, with C3ToC3 as the destination.
            var beneficiariesAdapter = new MoneyTransferBeneficiariesAdapter(Activity);

            beneficiariesAdapter.SetData(ViewModel?.Beneficiaries,
                ViewModel?.SelectBeneficiaryAsyncCommand,
                ViewModel?.DeleteBeneficiaryAsyncCommand,
                MoneyTransferDestination.C3ToC3);
            _beneficiariesRecyclerView.SetAdapter(beneficiariesAdapter);
        }

        private void SetContainersVisility()
        {
            // A null list counts as zero, so exactly one of the two containers is visible; for
            // example, 2 beneficiaries show the list and hide the empty state, and 0 does the
            // reverse.
            int beneficiariesCount = ViewModel?.Beneficiaries?.Count ?? 0;
            UIHelpers.SetVisible(_beneficiariesContainer, beneficiariesCount > 0, false);
            UIHelpers.SetVisible(_noBeneficiariesContainer, beneficiariesCount == 0, false);
        }
    }
}
