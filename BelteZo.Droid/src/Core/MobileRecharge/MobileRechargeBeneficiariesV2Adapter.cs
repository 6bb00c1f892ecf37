/*
 * Supplies a RecyclerView with one row per saved beneficiary. SetData stores the list and the
 * selection command, then tells the view to rebuild its rows. OnCreateViewHolder inflates a row
 * and gives the new holder the command, and OnBindViewHolder passes the item at each position to
 * its holder. Dispose drops every reference it holds.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.MobileRecharge
{
	public class MobileRechargeBeneficiariesV2Adapter : RecyclerView.Adapter
	{
		Context _context;
		IAsyncCommand<MobileRechargeBeneficiary> _itemSelectedAsyncCommand;
		IReadOnlyList<MobileRechargeBeneficiary> _beneficiaries;

		/// <summary>
		/// A null list counts as zero rows, so the view never asks to bind into a list that is
		/// missing.
		/// </summary>
		public override int ItemCount => _beneficiaries?.Count ?? 0;

		public MobileRechargeBeneficiariesV2Adapter(Context context)
		{
			_context = context;
		}

		public MobileRechargeBeneficiariesV2Adapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// The bounds check means a stale position after a data swap binds nothing instead of
			// throwing on the list index.
			if (position >= 0 && position < ItemCount)
			{
				if (holder is MobileRechargeBeneficiaryV2ViewHolder viewHolder)
					viewHolder?.BindData(_beneficiaries?[position]);
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.mobile_recharge_beneficiary_list_item, parent, false);
			// Each holder keeps the command it gets here. Holders created before a later SetData
			// keep the earlier command.
			return new MobileRechargeBeneficiaryV2ViewHolder(_context, itemView, _itemSelectedAsyncCommand);
		}

		public void SetData(IReadOnlyList<MobileRechargeBeneficiary> beneficiaries, IAsyncCommand<MobileRechargeBeneficiary> itemSelectedAsyncCommand)
		{
			_beneficiaries = beneficiaries;
			_itemSelectedAsyncCommand = itemSelectedAsyncCommand;

			// The RecyclerView reads ItemCount again and rebinds every visible row.
			NotifyDataSetChanged();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_itemSelectedAsyncCommand = null;
				_beneficiaries = null;
				_context = null;
			}

			base.Dispose(disposing);
		}
	}
}
