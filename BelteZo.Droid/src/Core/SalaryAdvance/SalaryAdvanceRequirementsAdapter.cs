/*
 * Feeds requirement cell view models into a RecyclerView. OnCreateViewHolder inflates a
 * requirement cell into a SalaryAdvanceRequirementViewHolder, and OnBindViewHolder hands the item
 * at each position to that holder's BindData. SetData replaces the whole list and notifies the
 * recycler view, and Dispose drops the list and the context.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    public class SalaryAdvanceRequirementsAdapter : RecyclerView.Adapter
    {
        private IList<SalaryAdvanceRequirementCellViewModel> _requirements;
        private Context _context;

        public SalaryAdvanceRequirementsAdapter(Context context)
        {
            _context = context;
        }

        #region Overrides

        /// <summary>
        /// A null list counts as zero items, so nothing is bound until SetData supplies a list.
        /// </summary>
        public override int ItemCount => _requirements?.Count ?? 0;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside 0 to ItemCount - 1 are skipped. For example, with three items,
            // position 3 binds nothing.
            if (position >= 0 && position < ItemCount)
            {
                var viewHolder = holder as SalaryAdvanceRequirementViewHolder;
                viewHolder?.BindData(_requirements[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passing false for attachToRoot lets the RecyclerView add the row itself, while the
            // parent still supplies the layout parameters.
            var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.salary_advance_requirement_cell, parent, false);
            return new SalaryAdvanceRequirementViewHolder(view);
        }

        #endregion

        #region Public Methods

        public void SetData(IList<SalaryAdvanceRequirementCellViewModel> requirements)
        {
            _requirements = requirements;
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _requirements = null;
                _context = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
