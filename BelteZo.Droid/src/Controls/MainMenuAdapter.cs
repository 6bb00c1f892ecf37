/*
 * Adapter that binds a list of MainMenuItem objects to view holders inflated from the
 * main_menu_item layout. It passes the same selection listener to every holder it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Models.Configurations;

namespace BelteZo.Droid.Controls
{
	public class MainMenuAdapter : RecyclerView.Adapter
	{
		private IReadOnlyList<MainMenuItem> _items;

		private readonly Context _context;
		private readonly IMainMenuItemSelectedListener _itemSelectedListener;

		/// <summary>
		/// A null list gives zero. That happens after disposal or when the JNI constructor is used.
		/// </summary>
		public override int ItemCount => _items?.Count() ?? 0;

		public MainMenuAdapter(Context context, IReadOnlyList<MainMenuItem> menuItems, IMainMenuItemSelectedListener itemSelectedListener)
		{
			_context = context;
			_items = menuItems;
			_itemSelectedListener = itemSelectedListener;
		}

		public MainMenuAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Out-of-range positions are ignored instead of throwing from ElementAt.
            if (position < 0 || position >= ItemCount)
			{
				return;
			}

			// A holder of another type is skipped silently because of the as cast and the
			// null-conditional call.
			var viewHolder = holder as MainMenuItemViewHolder;
			var item = _items.ElementAt(position);

			viewHolder?.BindData(item);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// attachToRoot is false because the RecyclerView attaches the item view itself.
			var layout = LayoutInflater.From(_context).Inflate(Resource.Layout.main_menu_item, parent, false);
			return new MainMenuItemViewHolder(layout, _context, _itemSelectedListener);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Dropping the list makes ItemCount report zero after disposal.
				_items = null;
			}

			base.Dispose(disposing);
		}
	}
}
