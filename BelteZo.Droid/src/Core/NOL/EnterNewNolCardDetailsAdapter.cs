/*
 * Turns a list of InputDetail entries into input rows. Each row is inflated from the digit input
 * list item layout and bound by an EnterNewNolCardDetailsViewHolder. Only the first row is asked
 * to take focus.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Runtime;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models;

using Microsoft.AppCenter.Crashes;

namespace BelteZo.Droid.Core.NOL
{
    public class EnterNewNolCardDetailsAdapter : RecyclerView.Adapter
    {
        private Context? _context;

        private IReadOnlyList<InputDetail>? _inputDetails;

        /// <summary>
        /// Zero when the activity passes a null Details list.
        /// </summary>
        public override int ItemCount => _inputDetails?.Count ?? 0;

        public EnterNewNolCardDetailsAdapter(Context? context, IReadOnlyList<InputDetail>? inputDetails)
        {
            _context = context;
            _inputDetails = inputDetails;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemCount = (_inputDetails?.Count ?? 0);
            if (itemCount < position)
            {
                return;
            }

            if (holder is EnterNewNolCardDetailsViewHolder itemViewHolder)
            {
                // position == 0 marks the first row as the one that opens the keyboard.
                itemViewHolder.BindData(_inputDetails?[position], position == 0);
            }
        }

        public override int GetItemViewType(int position)
        {
            // Returning the position makes every row its own view type, so the RecyclerView does
            // not reuse one row's holder for another position.
            return position;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater
                .From(_context)
                ?.Inflate(Resource.Layout.inputfield_digit_list_item, parent, false);

            return new EnterNewNolCardDetailsViewHolder(view);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the detail list and the context when disposed.
                _inputDetails = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }
}
