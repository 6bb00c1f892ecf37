using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Core.Modules.NOL;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Droid.Core.NOL
{
    /// <summary>
    /// Lists saved cards and the ways to add a card, each in its own recycler view.
    /// </summary>
    public class NolRechargeBeneficiariesFragment : FragmentBase<NolRechargeBeneficiariesViewModel>
    {
        #region Private variables

        private NestedRecyclerView _nolCardBeneficiariesRecyclerView;
        private NestedRecyclerView _nolCardOptionsRecyclerView;
        private ElriFen _nolCardProgressBar;
        private LinearLayout _separatorView;
        private OffsetDecorator _offsetDecorator;

        #endregion Private variables

        #region Constructors

        public NolRechargeBeneficiariesFragment() { }

        #endregion Constructors

        #region Protected methods

        /// <summary>Layout ID used in this fragment</summary>
        protected override int LayoutId => Resource.Layout.fragment_nol_beneficiaries_1;

        /// <summary>
        /// Startup is handled manually through the base class.
        /// </summary>
        protected override bool ManualStart => true;

        #endregion Protected methods

        #region Private methods

        /// <summary>
        /// JNI handle constructor is used by the Xamarin runtime when wrapping an existing Java
        /// instance.
        /// </summary>
        protected NolRechargeBeneficiariesFragment(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>
        /// Attaches controls in view to the variables
        /// </summary>
        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _nolCardBeneficiariesRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.recycler_view_nol_card_beneficiaries);
            _nolCardOptionsRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.recycler_view_nol_card_options);
            _nolCardProgressBar = view.FindViewById<ElriFen>(Resource.Id.progress_bar_nol_card);
            // The separator is kept after Cleanup, so UpdateNolCards can still reach it.
            _separatorView = view.FindViewById<LinearLayout>(Resource.Id.show_separator);
        }

        /// <summary>
        /// Clears the references to controls. Can be overriden for cases
        /// when extra cleanup is needed, but one needs to call base.Cleanup
        /// to make sure references on the controls are cleared
        /// </summary>
        public override void Cleanup()
        {
            _nolCardBeneficiariesRecyclerView = null;
            _nolCardOptionsRecyclerView = null;
            _nolCardProgressBar = null;

            base.Cleanup();
        }

        /// <summary>
        /// Setups controls that are required for the fragment to operate
        /// e.g. Buttons, RecyclerViews, etc
        /// </summary>
        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Both lists need layout managers before any adapter is set.
            SetupNolCardRecyclerView();
            SetupOptionsRecyclerView();
            // The options list is filled here and again from UpdateBindings.
            UpdateNolOptions();
        }

        /// <summary>
        /// Handles property changes from the view models.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.NolRechargeBeneficiaries):
                    UpdateNolCards();
                    break;
                case nameof(ViewModel.NolRechargeOptions):
                    UpdateNolOptions();
                    break;
                case nameof(ViewModel.IsBusy):
                    SetProgressBarVisibility();
                    break;
            }
        }

        /// <summary>
        /// Updates the fragment's bindings
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // Refreshes every view from the view model, even when no change notification has
            // arrived.
            SetProgressBarVisibility();
            UpdateNolCards();
            UpdateNolOptions();
        }

        /// <summary>
        /// Setup NOl card options recycler view
        /// </summary>
        private void SetupOptionsRecyclerView()
        {
            if (_nolCardOptionsRecyclerView == null)
            {
                return;
            }

            var layoutManager = new LinearLayoutManager(Activity);
            _nolCardOptionsRecyclerView.SetLayoutManager(layoutManager);

            // The decorator is shared by both lists; the card list is set up first, so it receives
            // the decoration and this branch then finds it already created.
            if (_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(Activity, 3);
                _nolCardOptionsRecyclerView.AddItemDecoration(_offsetDecorator);
            }
        }

        /// <summary>
        /// Setup Nol card recycler view
        /// </summary>
        private void SetupNolCardRecyclerView()
        {
            if (_nolCardBeneficiariesRecyclerView == null)
            {
                return;
            }

            var layoutManager = new LinearLayoutManager(Activity);
            _nolCardBeneficiariesRecyclerView.SetLayoutManager(layoutManager);

            if (_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(Activity, 3);
                _nolCardBeneficiariesRecyclerView.AddItemDecoration(_offsetDecorator);
            }
        }

        /// <summary>
        /// Updates the list of Nol Cards
        /// </summary>
        private void UpdateNolCards()
        {
            // The separator shows only when saved cards exist; this line uses ViewModel and the
            // list without null checks.
            _separatorView.SetVisible(ViewModel.NolRechargeBeneficiaries.Any(), false);

            if (_nolCardBeneficiariesRecyclerView == null)
            {
                return;
            }

            // A new adapter per change replaces the previous list and commands.
            var adapter = new NolRechargeBeneficiariesAdapter(Activity);
            adapter.SetData(ViewModel?.NolRechargeBeneficiaries, ViewModel?.SelectNolAccountAsyncCommand, ViewModel?.DeleteNolAccountAsyncCommand);
            _nolCardBeneficiariesRecyclerView.SetAdapter(adapter);
        }

        /// <summary>
        /// Updates the list of Nol Terminal Provider And Mode of recharge
        /// </summary>
        private void UpdateNolOptions()
        {

            if (_nolCardOptionsRecyclerView == null)
            {
                return;
            }

            // Options are rebuilt on each change and bound to the command for adding a new card.
            var adapter = new NolRechargeOptionsAdapter(Activity);
            adapter.SetData(ViewModel?.NolRechargeOptions, ViewModel?.AddNewNolAccountAsyncCommand);
            _nolCardOptionsRecyclerView.SetAdapter(adapter);
        }

        /// <summary>
        /// Update and set the visibility for busy indicator
        /// </summary>
        private void SetProgressBarVisibility()
        {
            // A missing view model counts as not busy.
            var isBusy = ViewModel?.IsBusy ?? false;
            _nolCardProgressBar?.Show(isBusy);
        }

        #endregion Private methods
    }
}
