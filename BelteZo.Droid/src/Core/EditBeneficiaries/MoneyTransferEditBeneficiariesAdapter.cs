/*
 * Feeds EditBeneficiaryCellViewModel items into a RecyclerView as
 * MoneyTransferEditBeneficiariesViewHolder rows. The money transfer fragment creates one of these
 * on each update and calls SetData, which stores the list and the delete command and asks for a
 * full redraw. Each new holder is inflated from the money transfer cell layout and given the
 * command, and binding passes it the item at its position.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Java.Interop;
using BelteZo.Base.Commands;
using BelteZo.Core.Modules.EditBeneficiaries;
using BelteZo.Droid.Helpers;
using System;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.EditBeneficiaries
{
    public class MoneyTransferEditBeneficiariesAdapter : RecyclerView.Adapter
    {
        #region Private Variables

        private IAsyncCommand<EditBeneficiaryCellViewModel> _deleteCommand;
        private IList<EditBeneficiaryCellViewModel> _beneficiaries;

        private Context _context;

        #endregion

        #region Properties

        public override int ItemCount => _beneficiaries?.Count ?? 0;

        #endregion

        #region Constructor

        public MoneyTransferEditBeneficiariesAdapter(Context context)
        {
            _context = context;
        }



        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java object; it leaves _context,
        /// the list and the command unset.
        /// </summary>
        public MoneyTransferEditBeneficiariesAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        #endregion

        #region Methods

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Rejects positions outside the current list, so a stale position cannot index past
            // its end.
            if (position < 0 || position >= ItemCount)
            {
                return;
            }

            (holder as MoneyTransferEditBeneficiariesViewHolder)?.BindData(_beneficiaries[position]);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.cell_edit_beneficiary_moneytransfer, parent, false);

            // The holder keeps the command it receives here, so holders created before a later
            // SetData keep the earlier command.
            return new MoneyTransferEditBeneficiariesViewHolder(view, _deleteCommand);
        }

        public void SetData(IList<EditBeneficiaryCellViewModel> beneficiaries, IAsyncCommand<EditBeneficiaryCellViewModel> deleteCommand)
        {
            _beneficiaries = beneficiaries;
            _deleteCommand = deleteCommand;

            NotifyDataSetChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _deleteCommand = null;
                _beneficiaries = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
