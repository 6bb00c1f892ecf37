/*
 * RecyclerView adapter that shows a read-only list of DonationAmount items as fixed-size cells,
 * each bound by a DonationAmountViewHolder. SetData replaces the list and the selection command,
 * then refreshes the whole list. Holders created afterwards receive the new command, while holders
 * created earlier keep the command they were built with.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.Donations;
using Android.Views;
using AndroidX.Core.Content;

namespace BelteZo.Droid.Core.Donations
{
    public class DonationAmountsAdapter: RecyclerView.Adapter
    {
        #region Data Members

        private IAsyncCommand<DonationAmount> _itemSelectedAsyncCommand;
        private IReadOnlyList<DonationAmount> _donationAmounts;
        private readonly int _cellSize;
        private Context _context;

        #endregion

        #region Constructors

        public DonationAmountsAdapter(Context context, int cellSize)
        {
            _context = context;
            _cellSize = cellSize;
        }

        /// <summary>
        /// JNI constructor used by the Xamarin.Android runtime to wrap an existing Java object. It
        /// leaves context, cell size and data unset, so ItemCount is 0 until SetData is called.
        /// </summary>
        public DonationAmountsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// A null list counts as empty.
        /// </summary>
        public override int ItemCount => _donationAmounts?.Count ?? 0;

        #endregion

        #region Overrides

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Positions outside the current list are ignored, and a holder of any other type is
            // skipped.
            if (position >= 0 && position < ItemCount)
                (holder as DonationAmountViewHolder)?.BindData(_donationAmounts[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated with attachToRoot false because the RecyclerView adds the view itself. The
            // parent is passed so that LayoutParameters exist before they are resized below.
            var itemView = LayoutInflater.From(_context)?.Inflate(Droid.Resource.Layout.donation_amounts_item, parent, false);
            var layoutParams = itemView.LayoutParameters;
            // Each cell is _cellSize wide and 30 pixels taller. For example, a cellSize of 200
            // gives a 200 x 230 cell.
            layoutParams.Height = _cellSize + 30;
            layoutParams.Width = _cellSize;
            itemView.LayoutParameters = layoutParams;
            return new DonationAmountViewHolder(itemView, _itemSelectedAsyncCommand);
        }

        #endregion

        #region Public Functions

        public void SetData(IReadOnlyList<DonationAmount> amountData, IAsyncCommand<DonationAmount> selectItemAsyncCommand)
        {
            _donationAmounts = amountData;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;

            NotifyDataSetChanged();
        }

        #endregion

        #region Protected Functions
        /// <summary>
        /// References are cleared only on an explicit dispose. On the finalizer path (disposing
        /// false), managed fields are not touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                _itemSelectedAsyncCommand = null;
                _donationAmounts = null;
                _context = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
