/*
 * Supplies a grid with one operator cell per item. It sizes each inflated cell to the width given
 * at construction, plus fixed extra height, before creating its holder. SetData stores the list
 * and the selection command and rebinds, and Dispose drops the references.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Droid.Core.MobileRecharge
{
	public class MobileRechargeOperatorAdapter : RecyclerView.Adapter
    {
		int _cellSize;
		/// <summary>
		/// Added to the cell height in raw pixels, not dp. For example, cellSize 239 gives a cell
		/// 239 wide and 279 tall.
		/// </summary>
		int _bottomPadding = 40;

		IAsyncCommand<MobileRechargeOperator> _itemSelectedAsyncCommand;
		IReadOnlyList<MobileRechargeOperator> _operators;
		Context _context;

		public override int ItemCount => _operators?.Count ?? 0;

		public MobileRechargeOperatorAdapter(Context context, int cellSize)
		{
			_context = context;
			_cellSize = cellSize;
		}

		public MobileRechargeOperatorAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Positions outside the current list bind nothing rather than throwing.
			if (position >= 0 && position < ItemCount)
			{
				if (holder is MobileRechargeOperatorViewHolder viewHolder)
					viewHolder?.BindData(_operators?[position]);
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.mobile_recharge_operator_list_item, parent, false);
			var itemLayoutParams = itemView?.LayoutParameters;

			// If the inflated view has no layout params, the cell keeps the sizes from its layout.
			if (itemLayoutParams != null)
			{
				var normalizedHeight = _cellSize + _bottomPadding;

				itemLayoutParams.Height = normalizedHeight;
				itemLayoutParams.Width = _cellSize;
				itemView.LayoutParameters = itemLayoutParams;
			}

			// Each holder keeps the command present at creation. A later SetData does not reach
			// holders that already exist.
			return new MobileRechargeOperatorViewHolder(_context, itemView, _itemSelectedAsyncCommand);
		}

		public void SetData(IReadOnlyList<MobileRechargeOperator> operators, IAsyncCommand<MobileRechargeOperator> itemSelectedAsyncCommand)
		{
			_operators = operators;
			_itemSelectedAsyncCommand = itemSelectedAsyncCommand;
			NotifyDataSetChanged();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_itemSelectedAsyncCommand = null;
				_operators = null;
				_context = null;
			}

			base.Dispose(disposing);
		}
	}
}
