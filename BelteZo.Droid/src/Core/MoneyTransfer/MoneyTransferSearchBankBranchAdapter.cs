/*
 * Turns a list of bank branches into rows for a RecyclerView. SetData replaces the list, the
 * selection command and the search text together, then redraws every row. Each bound row gets the
 * branch at its position plus the search text. New view holders get the command current at their
 * creation and keep it.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using System;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	public class MoneyTransferSearchBankBranchAdapter : RecyclerView.Adapter
	{
		#region Fields

		private IAsyncCommand<MoneyTransferBankBranch> _itemSelectedAsyncCommand;
		private IReadOnlyList<MoneyTransferBankBranch> _branches;
		private readonly Context _context;
		private string _filter;

		#endregion

		#region Constructors

		public MoneyTransferSearchBankBranchAdapter(Context context)
		{
			_context = context;
		}

		/// <summary>
		/// Constructor for wrapping an existing Java instance; it leaves _context unset.
		/// </summary>
		public MoneyTransferSearchBankBranchAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Zero rows while no list has been set.
		/// </summary>
		public override int ItemCount => _branches?.Count ?? 0;

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Positions outside the current list and holders of another type are left unbound.
			if(position >= 0 && position < ItemCount && holder is MoneyTransferSearchBankBranchViewHolder viewHolder)
			{
				viewHolder.BindData(_branches[position], _filter);
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// The row is inflated without attaching it; the RecyclerView attaches it itself.
			View view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.MoneyTransferBankSearchBranchItemLayout, parent, false);

			return new MoneyTransferSearchBankBranchViewHolder(_context, view, _itemSelectedAsyncCommand);
		}

		#endregion

		#region Methods

		public void SetData(IReadOnlyList<MoneyTransferBankBranch> branches, IAsyncCommand<MoneyTransferBankBranch> selectItemAsyncCommand, string search)
		{
			_branches = branches;
			_itemSelectedAsyncCommand = selectItemAsyncCommand;
			_filter = search;

			NotifyDataSetChanged();
		}
		#endregion

		#region Dispose

		/// <summary>
		/// Drops the held list, command and search text when disposed explicitly.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				_itemSelectedAsyncCommand = null;
				_branches = null;
				_filter = null;
			}			

			base.Dispose(disposing);
		}

		#endregion
	}
}
