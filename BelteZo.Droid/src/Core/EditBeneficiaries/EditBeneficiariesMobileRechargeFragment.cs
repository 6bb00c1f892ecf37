/*
 * Shows the mobile-recharge beneficiaries page. It shows either the beneficiary list or an
 * empty-state block, depending on whether the view model's Beneficiaries has any entries. The list
 * is rebuilt with a new adapter, which also receives the delete command, on every rebind and on
 * each change of Beneficiaries. The item decorations are added only the first time the list is
 * built for this fragment instance. The recharge button starts the navigation command without
 * awaiting it and sends failures to the view model's error handler.
 */
using BelteZo.Core.Modules.EditBeneficiaries;
using BelteZo.Droid.Base;
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Android.Content;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Models;
using Exception = System.Exception;

namespace BelteZo.Droid.Core.EditBeneficiaries
{
    public class EditBeneficiariesMobileRechargeFragment: FragmentBase<EditBeneficiariesMobileRechargeViewModel>
    {
        private ConstraintLayout _emptyConstraintLayout;
        private LinearLayout _notEmptyLinearLayout;
        private RecyclerView _beneficiariesRecyclerView;
        private TextView _beneficiaryTitleLabel;
        private TextView _noBeneficiaryTitleLabel;
        private TextView _noBeneficiarySubitleLabel;
        private ButtonWithSpinner _rechargeButton;
        private OffsetDecorator _beneficiariesOffsetDecorator;
        private MainMenuBottomOffsetDecorator _scrollDecorator;

        protected override bool ManualStart => true;

        protected override int LayoutId => Resource.Layout.module_edit_beneficiaries;

        /// <summary>
        /// Drops the view and decorator references before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _beneficiariesRecyclerView = null;
            _beneficiariesOffsetDecorator = null;
            _beneficiariesRecyclerView = null;
            _beneficiaryTitleLabel = null;
            _noBeneficiaryTitleLabel = null;
            _noBeneficiarySubitleLabel = null;
            _rechargeButton = null;

            base.Cleanup();
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _beneficiariesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rv_beneficiaries);
            _beneficiaryTitleLabel = view.FindViewById<TextView>(Resource.Id.txt_beneficiaries_description);
            _noBeneficiaryTitleLabel = view.FindViewById<TextView>(Resource.Id.txt_title);
            _noBeneficiarySubitleLabel = view.FindViewById<TextView>(Resource.Id.txt_subtitle);
            _rechargeButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.btn_recharge);
            _notEmptyLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.ll_not_empty);
            _emptyConstraintLayout = view.FindViewById<ConstraintLayout>(Resource.Id.cl_empty);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // A Beneficiaries change both switches the empty and non-empty containers and rebuilds
            // the list from the new data.
            if(propertyName == nameof(EditBeneficiariesMobileRechargeViewModel.Beneficiaries))
            {
                UpdateShowBeneficiaries();
                SetupBeneficiariesRecyclerView();
            }
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            
            _noBeneficiaryTitleLabel?.SetText(LocalizationHelpers.GetString("Empty_Beneficiary_Title"));
            // The subtitle ends with the localized recharge call to action in double quotes, the
            // same string used as the button caption below.
            _noBeneficiarySubitleLabel?.SetText(LocalizationHelpers.GetString("Empty_Beneficiary_Subtitle") + "\"" + LocalizationHelpers.GetString("Recharge_Now") + "\"");

            _beneficiaryTitleLabel?.SetText(LocalizationHelpers.GetString("Select_Beneficiary_Title"));

            _rechargeButton?.SetText(LocalizationHelpers.GetString("Recharge_Now"));

            // Sets only the initial container visibility here; the list itself is filled in
            // UpdateBindings.
            UpdateShowBeneficiaries();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The handler is attached only when the button exists, and it is removed under the
            // same check.
            if(_rechargeButton != null)
            {
                _rechargeButton.Click += RechargeButtonClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if(_rechargeButton != null)
            {
                _rechargeButton.Click -= RechargeButtonClick;
            }

            base.UnsubscribeFromViewEvents();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            SetupBeneficiariesRecyclerView();
        }

        private void SetupBeneficiariesRecyclerView()
        {
            if(_beneficiariesRecyclerView == null)
            {
                return;
            }

            // A new adapter is built on each call, so the list follows the current Beneficiaries
            // reference and delete command. A null view model passes null for both.
            MobileRechargeEditBeneficiariesAdapter adapter = new MobileRechargeEditBeneficiariesAdapter(Activity);

            adapter.SetData(ViewModel?.Beneficiaries, ViewModel?.DeleteBeneficiaryAsyncCommand);

            _beneficiariesRecyclerView.SetAdapter(adapter);

            LinearLayoutManager layoutManager = new LinearLayoutManager(Activity);

            _beneficiariesRecyclerView.SetLayoutManager(layoutManager);

            // Once the offset decorator exists, later rebuilds return here instead of stacking
            // duplicate decorations, so the scroll decorator is reached only on the first pass.
            if(_beneficiariesOffsetDecorator != null)
            {
                return;
            }

            _beneficiariesOffsetDecorator = new OffsetDecorator(Activity, 3);

            _beneficiariesRecyclerView.AddItemDecoration(_beneficiariesOffsetDecorator);

            if(_scrollDecorator == null)
            {
                _scrollDecorator = new MainMenuBottomOffsetDecorator(Activity);
                _beneficiariesRecyclerView.AddItemDecoration(_scrollDecorator);
            }
        }

        private void RechargeButtonClick(object sender, EventArgs e)
        {
            ViewModel?.NavigateToMobileRechargeAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateShowBeneficiaries()
        {
            // A null view model or null list counts as zero. For example, 2 beneficiaries show the
            // list container and hide the empty block, and 0 does the reverse.
            int beneficiaryCount = ViewModel?.Beneficiaries?.Count ?? 0;

            // Each container is null-checked on its own, so a layout that lacks one still updates
            // the other.
            if(_notEmptyLinearLayout != null)
            {
                _notEmptyLinearLayout.SetVisible(beneficiaryCount > 0);
            }

            if(_emptyConstraintLayout == null)
            {
                return;
            }

            _emptyConstraintLayout.SetVisible(beneficiaryCount == 0);
        }
    }
}
