/*
 * Binds one salary-advance requirement row. FindControls caches the index and description text
 * views from the row view. SetupControls copies Index and Text from the bound
 * SalaryAdvanceRequirementCellViewModel, ClearControls empties both texts, and Cleanup drops the
 * references. The requirements adapter creates these holders and passes each item through
 * BindData.
 */
using Android.Views;
using Android.Widget;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    public class SalaryAdvanceRequirementViewHolder : ViewHolderBase
    {
        #region Constructors

        public SalaryAdvanceRequirementViewHolder(View itemView) : base(itemView)
        {
        }

        #endregion

        #region Controls

        private TextView _descriptionTextView;
        private TextView _indexTextView;

        #endregion

        #region Overrides

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _indexTextView = view.FindViewById<TextView>(Resource.Id.index_textview);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.description_textview);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Data of any other type, or null, makes the cast yield null, and both text views are
            // then left untouched.
            var viewModel = Data as SalaryAdvanceRequirementCellViewModel;

            if (viewModel != null)
            {
                // Index is an integer turned into text, so an index of 3 shows as "3".
                _indexTextView?.SetText(viewModel.Index.ToString());
                _descriptionTextView?.SetText(viewModel.Text);
            }
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            _descriptionTextView?.ClearText();
            _indexTextView?.ClearText();
        }

        protected override void Cleanup()
        {
            // References are cleared before the base cleanup runs, the reverse of the order used
            // in setup.
            _descriptionTextView = null;
            _indexTextView = null;

            base.Cleanup();
        }
 
        #endregion
    }
}
