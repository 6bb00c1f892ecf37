/*
 * Supplies installment rows to a RecyclerView, creating each view holder from the row layout and
 * the pay-now command given to the constructor. SetData replaces the whole list and refreshes
 * every row; until it is called the count is zero.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Models.ILOE;
using Java .Lang;

namespace BelteZo.Droid.Core.ILOE
{
	internal class ILOEPolicyInstallmentsAdapter : RecyclerView .Adapter
	{
		public override int ItemCount =>
			_installments?.Count ?? 0;

		private IReadOnlyList<ILOEPolicyInstallment> _installments;

		private IAsyncCommand<ILOEPolicyInstallment> _payNowCommandAsync;

		public ILOEPolicyInstallmentsAdapter (IAsyncCommand<ILOEPolicyInstallment> payNowCommand) : base ()
		{
			_payNowCommandAsync = payNowCommand;
		}

		/// <summary>
		/// Runtime constructor used to wrap an existing Java object. It leaves the pay-now command
		/// unset.
		/// </summary>
		public ILOEPolicyInstallmentsAdapter (IntPtr javaReference , Android.Runtime.JniHandleOwnership transfer) : base (javaReference , transfer)
		{
		}

		public override void OnBindViewHolder (RecyclerView .ViewHolder holder , int position)
		{
			// Positions outside the current list are ignored rather than indexing past its end.
			if (position >= 0 && position < ItemCount) {
				if (holder is ILOEPolicyInstallmentViewHolder vh) {
					vh .BindData (_installments [position]);
				}
			}
		}

		public override RecyclerView .ViewHolder OnCreateViewHolder (ViewGroup parent , int viewType)
		{
			View view = LayoutInflater .From (Application .CurrentActivity)?
							  .Inflate (Resource .Layout .ilo_policy_installment_row , parent , false)!;

			return new ILOEPolicyInstallmentViewHolder (view, _payNowCommandAsync);
		}

		public void SetData (IReadOnlyList<ILOEPolicyInstallment> installments)
		{
			_installments = installments;
			// Redraws all rows, since the adapter does not track which items changed.
			NotifyDataSetChanged ();
		}

		protected override void Dispose (bool disposing)
		{

			if (disposing) {
				_installments = null;
			}
			base .Dispose (disposing);
		}
	}
}
