/*
 * Shows a list of InputDetail as editable rows. Each row is inflated from InputField_Layout into
 * an InputFieldRecyclerViewHolder. The list is held by reference and not copied, and a null list
 * gives zero items. Only the first row can be asked to take focus.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;
using BelteZo.Models;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace BelteZo.Droid.Control.InputFields
{
    public class InputFieldsRecyclerViewAdapter : Adapter
    {
        private Context _context;
        private bool _focusFirstItem;
        private IReadOnlyList<InputDetail> _inputDetails;

        /// <summary>
        /// A null list reports zero items, so the RecyclerView shows nothing.
        /// </summary>
        public override int ItemCount => _inputDetails?.Count ?? 0;

        public InputFieldsRecyclerViewAdapter(Context context, IReadOnlyList<InputDetail> inputDetails, bool focusFirstItem = true)
        {
            _context = context;
            _inputDetails = inputDetails;
            _focusFirstItem = focusFirstItem;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var count = _inputDetails?.Count ?? 0;
            if (count < position)
            {
                return;
            }

            if (holder is InputFieldRecyclerViewHolder viewHolder)
            {
                // Focus is requested every time position 0 is bound, including when it is rebound
                // after scrolling back to it, as long as focusFirstItem is true.
                viewHolder.BindData(_inputDetails?[position], (position == 0 && _focusFirstItem));
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because RecyclerView attaches the view to the parent itself.
            var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.InputField_Layout, parent, false);
            return new InputFieldRecyclerViewHolder(view);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // References are dropped on dispose so the adapter no longer holds the context or
                // the list.
                _inputDetails = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
