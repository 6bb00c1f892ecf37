/*
 * View holder for one main menu entry. It styles the title with the shared spans from MainMenu
 * according to IsSelected and hides the progress bar. It loads either the selected or the
 * deselected icon URL and forwards item clicks to the selection listener. Title styling depends on
 * MainMenu having already created its static spans.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using BelteZo.Models.Configurations;
using Android.Text;
using AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Controls
{
	public class MainMenuItemViewHolder : ViewHolderBase
	{
		/// <summary>
		/// These fields are filled by FindControls from the ids in the inflated item layout.
		/// </summary>
		private TextView _menuTitleTextView;
		private AppCompatImageView _menuIconImageView;
		private ElriFen _progressBar;

		private Context _context;
		IMainMenuItemSelectedListener _itemSelectedListener;

		public MainMenuItemViewHolder(View itemView, Context context, IMainMenuItemSelectedListener itemSelectedListener) : base(itemView)
		{
			_context = context;
			_itemSelectedListener = itemSelectedListener;
		}

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_menuTitleTextView = view.FindViewById<TextView>(Resource.Id.title_textView);
			_menuIconImageView = view.FindViewById<AppCompatImageView>(Resource.Id.icon_imageView);
			_progressBar = view.FindViewById<ElriFen>(Resource.Id.progressBar);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// Any data that is not a MainMenuItem leaves the controls as they are.
			if (Data is MainMenuItem menuItem)
			{
				// title
				var spannableTitle = new Android.Text.SpannableString(menuItem.Title);
				// Both spans cover the whole title, from 0 to its length. ExclusiveExclusive keeps
				// the styling from spreading to text inserted at either edge.
				spannableTitle.SetSpan(menuItem.IsSelected ? MainMenu.SelectedTextColorSpan : MainMenu.DeselectedTextColorSpan, 0, menuItem.Title.Length, SpanTypes.ExclusiveExclusive);
				spannableTitle.SetSpan(menuItem.IsSelected ? MainMenu.SelectedTypefaceSpan : MainMenu.DeselectedTypefaceSpan, 0, menuItem.Title.Length, SpanTypes.ExclusiveExclusive);
				// The progress bar is always hidden on bind, so a reused holder never shows a
				// leftover spinner.
				UIHelpers.SetTextFormatted(_menuTitleTextView, spannableTitle);

				// progressBar
				UIHelpers.SetVisible(_progressBar, false);

				// icon
				SetupIcon(menuItem);
			}
		}

		/// <summary>
		/// The listener is cleared here, which makes later clicks do nothing through the
		/// null-conditional call in OnItemViewClick.
		/// </summary>
		protected override void Cleanup()
		{
			// listener
			_itemSelectedListener = null;

			// texts
			_menuTitleTextView = null;

			// context
			_context = null;

			base.Cleanup();
		}

		/// <summary>
		/// A click is forwarded only when the bound data is a MainMenuItem and a listener is still
		/// set.
		/// </summary>
		protected override void OnItemViewClick()
		{
			if (Data is MainMenuItem menuItem)
			{
				_itemSelectedListener?.DoOnMainMenuItemSelected(menuItem);
			}
		}

		/// <summary>
		/// The icon is made visible before loading, so a reused view that was hidden shows again.
		/// </summary>
		private void SetupIcon(MainMenuItem menuItem)
		{
			UIHelpers.SetVisible(_menuIconImageView, true);

			// The selection flag set by MainMenu.Load chooses which of the two icon URLs is shown.
			var url = menuItem.IsSelected ? menuItem.IconUrlSelected : menuItem.IconUrlDeselected;
			ImageHelpers.SetImageResourceEx(
				_menuIconImageView,
				_context,
				url,
				ImageUrlTypes.Url,
				0,
				0,
				false
			);
		}
	}
}
