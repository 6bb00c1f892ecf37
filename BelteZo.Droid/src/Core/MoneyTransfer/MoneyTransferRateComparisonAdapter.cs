/*
 * RecyclerView adapter that shows each entry of a string-to-string dictionary as one row, with the
 * key as the title and the value as the subtitle. Row order follows the dictionary's enumeration
 * order. SetData replaces the dictionary and the styling flag, then redraws every row.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	public class MoneyTransferRateComparisonAdapter : RecyclerView.Adapter
	{
		private bool _isDraraRixRates;
		private Context? _context;
		private Dictionary<string, string>? _ratesDetails;

		/// <summary>
		/// Shows zero rows until SetData supplies a dictionary.
		/// </summary>
		public override int ItemCount => _ratesDetails?.Count ?? 0;

		public MoneyTransferRateComparisonAdapter(Context? context)
		{
			_context = context;
		}

		/// <summary>
		/// Runtime constructor that wraps an existing Java object; it leaves _context null.
		/// </summary>
		public MoneyTransferRateComparisonAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			if ( _ratesDetails is null || ItemCount < position)
			{
				return;
			}

			var viewHolder = holder as MoneyTransferRateComparisonViewHolder;
			// ElementAt walks the dictionary from the start, so binding row n enumerates n
			// entries.
			var item = _ratesDetails.ElementAt(position);

			viewHolder?.BindData(item);
		}
		
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var itemView = Android.Views.LayoutInflater.From(_context)?.Inflate(Resource.Layout.money_transfer_rates_details, parent, false);
		
			// The flag is copied into each holder when it is created, so holders created before a
			// later SetData call keep the earlier flag.
			return new MoneyTransferRateComparisonViewHolder(_context, itemView, _isDraraRixRates);
		}

		public void SetData(Dictionary<string, string> ratesDetails, bool isDraraRixRates)
		{
			_ratesDetails = ratesDetails;
			_isDraraRixRates= isDraraRixRates;
			// Notifies the RecyclerView that every row is invalid, so all visible rows are rebound
			// with the new dictionary.
			NotifyDataSetChanged();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_ratesDetails = null;
				_context = null;
			}
			base.Dispose(disposing);
		}
	}
}
