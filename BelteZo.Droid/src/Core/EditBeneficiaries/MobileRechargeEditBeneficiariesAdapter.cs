/*
 * Feeds a list of mobile recharge beneficiaries into a RecyclerView, one
 * MobileRechargeEditBeneficiariesViewHolder per row. SetData swaps in the list and the delete
 * command and triggers a full redraw. New rows are inflated from the cell layout and given the
 * command, and binding hands each holder the beneficiary at its position.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Api;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.EditBeneficiaries
{
    public class MobileRechargeEditBeneficiariesAdapter : RecyclerView.Adapter
    {
        #region Private Variables

        private List<MobileRechargeBeneficiary> _beneficiaries;
		private IAsyncCommand<MobileRechargeBeneficiary> _deleteCommand;
		private readonly Context _context;

		#endregion

		#region Properties

		/// <summary>
		/// Zero until SetData supplies a list, so nothing is bound before then.
		/// </summary>
		public override int ItemCount => _beneficiaries?.Count ?? 0;

		#endregion

		#region Constructor

		public MobileRechargeEditBeneficiariesAdapter(Context context)
		{
			_context = context;
		}
		#endregion

		#region Methods

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			if (position < 0 || position >= ItemCount)
			{
				return;
			}

			(holder as MobileRechargeEditBeneficiariesViewHolder)?.BindData(_beneficiaries[position]);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.cell_edit_beneficiary_moneytransfer, parent, false);

			// The command is passed into each holder when it is created, so a later SetData with a
			// different command reaches only holders created after it.
			return new MobileRechargeEditBeneficiariesViewHolder(_context, view, _deleteCommand);
		}

		public void SetData(List<MobileRechargeBeneficiary> beneficiaries, IAsyncCommand<MobileRechargeBeneficiary> deleteCommand)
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
			}

			base.Dispose(disposing);
		}
		#endregion
	}
}
