/*
 * Feeds a RecyclerView one row per entry of a string dictionary, each shown by a
 * MoneyTransferDetailViewHolder inflated from the layout id given at construction. SetData swaps
 * in a whole dictionary and refreshes the list; binding then takes the entry at each row's
 * position in enumeration order and hands it to the holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferDetailsAdapter : RecyclerView.Adapter
    {
		#region Members
        private Dictionary<string, string> _details;
        private Context _context;
        private readonly int _itemCellLayoutId;
		#endregion

		#region Overriden Properties
        /// <summary>
        /// A null dictionary counts as zero rows, so the list stays empty until SetData supplies
        /// one.
        /// </summary>
        public override int ItemCount => _details?.Count ?? 0;
		#endregion

		#region Constructor
        public MoneyTransferDetailsAdapter (Context context, int itemCellLayoutId)
        {
            _context = context;
            _itemCellLayoutId = itemCellLayoutId;
        }

		/// <summary>
		/// Runtime constructor for wrapping an existing Java object; the context stays null and the
		/// layout id stays 0.
		/// </summary>
		public MoneyTransferDetailsAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		#endregion

		#region Overriden Methods
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
            if ((_details is null) || (ItemCount < position))
            {
                return;
            }

            MoneyTransferDetailViewHolder detailHolder = holder as MoneyTransferDetailViewHolder;
			// ElementAt walks the dictionary on every call, so position 2 yields the third pair in
			// enumeration order.
			KeyValuePair<string, string> data = _details.ElementAt(position);

			if (detailHolder != null)
            {
                detailHolder.BindData(data);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passing false keeps the inflated row detached so RecyclerView can attach it itself.
            View itemView = LayoutInflater.From(_context)?.Inflate (_itemCellLayoutId, parent, false);

            return new MoneyTransferDetailViewHolder(itemView);
        }
        #endregion

        #region Public Methods
        public void SetData(Dictionary<string, string> details)
        {
            _details = details;
            // Rebinds every visible row; passing null empties the list.
            NotifyDataSetChanged();
        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
			// Managed references are dropped only on explicit disposal.
			if (disposing)
            {
                _details = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
