/*
 * Feeds a list of saved card billers into a vertical list and creates one view holder per row from
 * the card item layout. SetData swaps in the list together with a select command and a delete
 * command, then redraws every row. The context and both commands are handed to each holder when it
 * is created. The holder then binds the biller at each position it is given.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Models.BillPayments;

namespace BelteZo.Droid.Core.NOL
{
    /// <summary>
    /// Adapter for the NOL Beneficiaries list
    /// </summary>
    public class NolRechargeBeneficiariesAdapter : RecyclerView.Adapter
    {
        #region Private variables

        /// <summary>
        /// Both commands reach only the holders created after they are set; holders created before
        /// a later SetData keep the commands they were given.
        /// </summary>
        private IAsyncCommand<Biller> _itemSelectedAsyncCommand;
        private IAsyncCommand<Biller> _itemDeletedAsyncCommand;
        private IReadOnlyList<Biller> _nolCardBeneficiaries;
        private Context _context;

        #endregion Private variables

        #region Constructors

        /// <summary>
        /// Runtime constructor for wrapping an existing Java peer; it leaves the context and data
        /// unset.
        /// </summary>
        public NolRechargeBeneficiariesAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public NolRechargeBeneficiariesAdapter(Context context)
        {
            _context = context;
        }

        #endregion Constructors

        #region Properties

        /// <summary>Returns count of beneficiaries</summary>
        public override int ItemCount => _nolCardBeneficiaries?.Count ?? 0;

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Called to bind the Holders
        /// </summary>
        /// <param name="holder">Holder instance</param>
        /// <param name="position">Item position</param>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Out-of-range positions are skipped, so an empty or shrunken list is never read past
            // its end.
            if (position < 0 || position >= ItemCount)
                return;

            // Only holders of the matching type are bound, and others are left as they are.
            if (holder is NolRechargeBeneficiaryViewHolder viewHolder)
                viewHolder.BindData(_nolCardBeneficiaries[position]);
        }

        /// <summary>
        /// Creates and returns new Holder
        /// </summary>
        /// <param name="parent">Parent instance</param>
        /// <param name="viewType">View type</param>
        /// <returns>New created and initialized holder</returns>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated against the parent for its layout params without attaching, because the
            // RecyclerView adds the view itself.
            View itemView = LayoutInflater
                .From(_context)
                ?.Inflate(Resource.Layout.item_nol_card, parent, false);
            return new NolRechargeBeneficiaryViewHolder(_context, itemView, _itemSelectedAsyncCommand, _itemDeletedAsyncCommand);
        }

        /// <summary>Sets main data</summary>
        /// <param name="nolCardBeneficiaries">Data</param>
        /// <param name="selectItemAsyncCommand">Select nolCard command</param>
        /// <param name="deleteItemAsyncCommand">Delete nolCard command</param>
        public void SetData(IReadOnlyList<Biller> nolCardBeneficiaries,
                            IAsyncCommand<Biller> selectItemAsyncCommand,
                            IAsyncCommand <Biller> deleteItemAsyncCommand)
        {
            _nolCardBeneficiaries = nolCardBeneficiaries;
            _itemSelectedAsyncCommand = selectItemAsyncCommand;
            _itemDeletedAsyncCommand = deleteItemAsyncCommand;

            // Every row is redrawn, because the list and the commands may all have changed.
            NotifyDataSetChanged();
        }

        #endregion Public methods

        #region Cleanup

        protected override void Dispose(bool disposing)
        {
            // References are released only on explicit disposal; the finalizer path goes straight
            // to base.
            if (disposing)
            {
                _itemSelectedAsyncCommand = null;
                _nolCardBeneficiaries = null;
            }

            base.Dispose(disposing);
        }

        #endregion Cleanup
    }
}
