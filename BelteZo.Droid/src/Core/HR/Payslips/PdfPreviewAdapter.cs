/*
 * Feeds a list of page bitmaps to a RecyclerView, inflating a page view holder for each item and
 * binding the bitmap at that item's position. The viewType argument is not used, so every item
 * gets the same holder type.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Helpers;
using System.Collections.Generic;
using System.Net.Http;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Monitoring;

namespace BelteZo.Droid.Core.HR.Payslips
{
	public class PdfPreviewAdapter : RecyclerView.Adapter
	{
		List<Bitmap> _bitmaps;
		readonly Context _context;

		public override int ItemCount => _bitmaps?.Count ?? 0;

		public PdfPreviewAdapter(Context context)
		{
			_context = context;
		}

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Positions outside the current list are ignored, which also covers a null list, whose
			// count is 0.
			if (position >= 0 && position < ItemCount)
			{
				if (holder is PdfPageViewHolder pdfPageViewHolder )
					pdfPageViewHolder.BindData(_bitmaps[position]);
			}
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_payslip_pdf_preview, parent, false);

			return new PdfPageViewHolder(view);
		}

		/// <summary>
		/// Only the reference is stored: the list is not copied and no change notification is
		/// raised.
		/// </summary>
		public void SetData(List<Bitmap> bitmaps)
		{
			_bitmaps = bitmaps;
		}
	}
}
