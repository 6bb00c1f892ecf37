/*
 * Displays a string-to-string dictionary as rows in a RecyclerView. SetData stores the dictionary
 * and asks for a full refresh. OnCreateViewHolder inflates the row layout id given to the
 * constructor. OnBindViewHolder takes the pair at the row's position, in the dictionary's
 * enumeration order, and binds it to a BillPaymentDetailsViewHolder. The holder reads that pair
 * back from Data in SetupControls and writes the key and value into two text views; its
 * ClearControls and Cleanup overrides empty those views and drop their references.
 */
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.BillPayments
{
    /// <summary>
    /// Adapter for displaying the bill summary details in a recycler view
    /// </summary>
    public class BillPaymentDetailsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Row order follows the order in which the dictionary enumerates its entries; null means
        /// no rows.
        /// </summary>
        Dictionary<string, string> _details;
        Context _context;
        private readonly int _itemCellLayoutId;

        public override int ItemCount => _details?.Count ?? 0;

        public BillPaymentDetailsAdapter(Context context, int itemCellLayoutId)
        {
            _context = context;
            _itemCellLayoutId = itemCellLayoutId;
        }

        /// <summary>
        /// Runtime constructor that wraps an existing Java object; it sets none of the fields.
        /// </summary>
        public BillPaymentDetailsAdapter(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (_details is null || ItemCount < position)
                return;

            var viewHolder = holder as BillPaymentDetailsViewHolder;
            // ElementAt enumerates from the start on each bind, so binding row n walks past n
            // entries.
            var detail = _details.ElementAt(position);

            // A holder of any other type is left unbound.
            if (viewHolder != null)
                viewHolder.BindData(detail);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passing false lets the parent supply the layout params while RecyclerView attaches
            // the view itself.
            var view = LayoutInflater.From(_context)?.Inflate(_itemCellLayoutId, parent, false);
            return new BillPaymentDetailsViewHolder(view);
        }

        public void SetData(Dictionary<string, string> details)
        {
            _details = details;

            // Every row is rebound; no per-item change is reported.
            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _details = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// View holder for displaying the bill summary details in a recycler view
    /// </summary>
    public class BillPaymentDetailsViewHolder : ViewHolderBase
    {
        TextView _nameTextView;
        TextView _valueTextView;

        public BillPaymentDetailsViewHolder(View itemView) : base(itemView)
        {
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _nameTextView = view.FindViewById<TextView>(Resource.Id.key_textView);
            _valueTextView = view.FindViewById<TextView>(Resource.Id.value_textView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Data that is not a string pair leaves both text views as they were.
            if (Data is not KeyValuePair<string, string> detail)
                return;

            // A null key is shown as an empty string; the value is passed through unchanged.
            UIHelpers.SetText(_nameTextView, detail.Key ?? "");
            UIHelpers.SetText(_valueTextView, detail.Value);
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            UIHelpers.ClearText(_nameTextView);
            UIHelpers.ClearText(_valueTextView);
        }

        protected override void Cleanup()
        {
            _nameTextView = null;
            _valueTextView = null;

            base.Cleanup();
        }
    }
}
