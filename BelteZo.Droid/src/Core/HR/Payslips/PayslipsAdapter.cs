/*
 * Feeds payslip cell view models into a RecyclerView. SetData stores the list and the selection
 * command, then notifies the view to redraw. OnCreateViewHolder inflates item_payslip and gives
 * each new PayslipsViewHolder the command held at that moment, and OnBindViewHolder binds the cell
 * at the requested position.
 */
using System.Collections.Generic;

using BelteZo.Base.Commands;
using BelteZo.Core.Modules.HR.Payslips;
using BelteZo.Models.HR;

using Android.Content;
using Android.Runtime;
using Android.Views;

using AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Core.HR.Payslips
{
	public class PayslipsAdapter : RecyclerView.Adapter
	{
		#region Private Fields

		private IAsyncCommand<Payslip> _itemSelectedAsyncCommand;
		private IReadOnlyList<PayslipCellViewModel> _payslips;
		private Context _context;

		#endregion

		#region Override Properties

		/// <summary>
		/// A null list counts as zero rows, so the adapter is usable before SetData.
		/// </summary>
		public override int ItemCount => _payslips?.Count ?? 0;

		#endregion

		#region Constructors

		public PayslipsAdapter(Context context)
		{
			_context = context;
		}

		/// <summary>
		/// Constructor used by the Android runtime. It leaves the context, list and command unset.
		/// </summary>
		public PayslipsAdapter(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		#endregion

		#region Override Methods

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Positions outside 0..ItemCount-1 and holders of other types are ignored rather than
			// throwing.
			if (position >= 0 && position < ItemCount)
			{
				if (holder is PayslipsViewHolder viewHolder)
				{
					viewHolder.BindData(_payslips[position]);
				}
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_payslip, parent, false);

			// Each holder keeps the command it gets here, so holders created before a later
			// SetData keep the earlier command.
			return new PayslipsViewHolder(_itemSelectedAsyncCommand, view);
		}

		#endregion

		#region Public Methods

		public void SetData(IReadOnlyList<PayslipCellViewModel> payslips, IAsyncCommand<Payslip> itemSelectedAsyncCommand)
		{
			_payslips = payslips;
			_itemSelectedAsyncCommand = itemSelectedAsyncCommand;

			NotifyDataSetChanged();
		}

		#endregion

		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// On explicit disposal the list and the context are released before the base
				// dispose.
				_payslips = null;
				_context = null;
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
