/*
 * Shows a screen listing the requirements from EWARequirementsViewModel as numbered cells in a
 * vertical list. Whenever the view model reports a change to Requirements, the activity builds a
 * new EWARequirementsAdapter and hands it the list. The adapter inflates one cell layout per item
 * and binds each item to an EWARequirementViewHolder, which writes the item's Index and Text into
 * two text views.
 */
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.EWA;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace BelteZo.Droid.Core.EWA
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EWARequirementsActivity : ActivityBase<EWARequirementsViewModel>
    {
        private TextView _titleTextView;
        private NestedRecyclerView _requirementsRecyclerView;

        protected override int LayoutId => Resource.Layout.ewa_requirements;

        protected override int NavigationColorResourceId => Resource.Color.cerulean;

        protected override int StatusBarColorResourceId => Resource.Color.cerulean;

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // The list is filled only on this property change; SetupControls just installs the
            // layout manager.
            if (propertyName == nameof(EWARequirementsViewModel.Requirements))
            {
                UpdateRequirements();
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
        }


        protected override void FindControls()
        {
            base.FindControls();

            _requirementsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.ewa_requirements_recyclerview);
            _titleTextView = FindViewById<TextView>(Resource.Id.ewa_requirements_title);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _titleTextView.SetText(LocalizationHelpers.GetString("EWA_CheckResult_Denied_CTA"));
            _requirementsRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));
            ContinueButton.SetText(LocalizationHelpers.GetString("CTA_OkGotIt"));
        }

        private void UpdateRequirements()
        {
            if (_requirementsRecyclerView == null) { return; }

            // A fresh adapter is attached on every update and receives its data after attachment.
            // A null Requirements list gives an empty list because ItemCount falls back to 0.
            var adapter = new EWARequirementsAdapter(this);
            _requirementsRecyclerView.SetAdapter(adapter);
            adapter.SetData(ViewModel?.Requirements);
        }
    }

    public class EWARequirementsAdapter : RecyclerView.Adapter
    {
        private IList<EWARequirementCellViewModel> _requirements;
        private global::Android.Content.Context _context;

        public EWARequirementsAdapter(global::Android.Content.Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Null-safe count: before SetData, or after Dispose has cleared the list, the adapter
        /// reports no items.
        /// </summary>
        public override int ItemCount => _requirements?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the current list are skipped rather than indexed. A holder of
            // another type is left unbound.
            if (position >= 0 && position < ItemCount)
            {
                (holder as EWARequirementViewHolder)?.BindData(_requirements[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(global::Android.Views.ViewGroup parent, int viewType)
        {
            // Every item uses the same cell layout, so viewType is not consulted.
            var view = LayoutInflater.From(_context)?.Inflate(BelteZo.Droid.Resource.Layout.cell_ewa_requirements, parent, false);
            return new EWARequirementViewHolder(view);
        }

        public void SetData(IList<EWARequirementCellViewModel> requirements)
        {
            // The caller's list is kept by reference, so changes to it show only after another
            // notification.
            _requirements = requirements;
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the list and context references only on explicit disposal.
                _requirements = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }

    public class EWARequirementViewHolder : ViewHolderBase
    {
        private TextView _descriptionTextView;
        private TextView _indexTextView;

        public EWARequirementViewHolder(global::Android.Views.View itemView) : base(itemView)
        {
        }

        protected override void FindControls(global::Android.Views.View view)
        {
            base.FindControls(view);

            _indexTextView = view.FindViewById<TextView>(Resource.Id.cell_ewa_requirements_number);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.cell_ewa_requirements_description);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Fields are written only when Data is an EWARequirementCellViewModel; other data
            // leaves them unchanged.
            if (Data is EWARequirementCellViewModel viewModel)
            {
                _indexTextView.SetText(viewModel.Index.ToString());
                _descriptionTextView.SetText(viewModel.Text);
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();
            _descriptionTextView.ClearText();
            _indexTextView.ClearText();
        }

        protected override void Cleanup()
        {
            // Drops the view references before the base cleanup runs.
            _descriptionTextView = null;
            _indexTextView = null;

            base.Cleanup();
        }
    }

}
