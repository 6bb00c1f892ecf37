/*
 * A RecyclerView that shows the main menu items in a grid. Load installs the items, marks the
 * selected one by deeplink and attaches a fresh adapter that carries the selection listener. The
 * static spans set up at construction are shared by every instance and are read by the item view
 * holders when they style titles. An instance created through the JNI constructor does not create
 * them.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Text.Style;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using BelteZo.Models.Configurations;

namespace BelteZo.Droid.Controls
{
	public class MainMenu : RecyclerView
	{
		/// <summary>
		/// These are created once, from the context of the first instance built with a Context, and
		/// are reused by all later instances.
		/// </summary>
		internal static ForegroundColorSpan SelectedTextColorSpan;
		internal static Android.Text.Style.MetricAffectingSpan SelectedTypefaceSpan;
		internal static ForegroundColorSpan DeselectedTextColorSpan;
		internal static Android.Text.Style.MetricAffectingSpan DeselectedTypefaceSpan;

		private IMainMenuItemSelectedListener _itemSelectedListener;

		public const string TransitionElementName = "mainmenu";

		/// <summary>
		/// This JNI handle constructor skips DisableItemAnimations and SetupGraphics.
		/// </summary>
		protected MainMenu(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

        public MainMenu(Context context) : this(context, null)
        {
        }

        public MainMenu(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public MainMenu(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
            DisableItemAnimations();
            SetupGraphics(context);
        }

		public void Load(IReadOnlyList<MainMenuItem> items, string selectedItem, IMainMenuItemSelectedListener listener)
		{
			// The listener is replaced before the empty check. A null or empty list keeps the
			// previous layout manager and adapter but still swaps the listener.
			_itemSelectedListener = listener;

			var itemCount = items?.Count ?? 0;
			if (itemCount == 0)
			{
				return;
			}

			// The span count equals the item count, so every item sits in one row. For example, 4
			// items give 4 columns of width one each.
			var layoutManager = new GridLayoutManager(Context, itemCount, GridLayoutManager.Vertical, false);
			SetLayoutManager(layoutManager);

			foreach (var item in items)
			{
				// This both sets and clears the flag. Every item whose Deeplink equals
				// selectedItem is selected, including duplicates, and all other items are
				// deselected.
				item.IsSelected = item.Deeplink == selectedItem;
			}

			// A new adapter is created on every Load rather than updating the existing one.
			SetAdapter(new MainMenuAdapter(Context, items, _itemSelectedListener));
		}

		private void DisableItemAnimations()
		{
            try
            {
                // Turning off change animations lets rebinding an item update it in place without
                // a crossfade. If the animator is not a SimpleItemAnimator, the exception is
                // swallowed and the default animations stay.
                var forceUpdateAnimator = (SimpleItemAnimator)ItemAnimator;
                forceUpdateAnimator.SupportsChangeAnimations = false;
            }
            catch { }
        }

		private void SetupGraphics(Context context)
		{
			this.SetBackgroundResource(Resource.Drawable.stroke_1_grey_stocks_fill_white);

			// Each span is created only while it is still null, so later instances keep the
			// colours and fonts resolved from the first context.
			if (SelectedTextColorSpan == null)
			{
				SelectedTextColorSpan = new ForegroundColorSpan(ResourceHelpers.GetColor(context, Resource.Color.purple));
			}

			if (DeselectedTextColorSpan == null)
			{
				DeselectedTextColorSpan = new ForegroundColorSpan(ResourceHelpers.GetColor(context, Resource.Color.greyLabel));
			}

			if (SelectedTypefaceSpan == null)
			{
				SelectedTypefaceSpan = SpannableHelpers.GetTypefaceSpan(context, Resource.Font.MainFont_Medium);
			}

			if (DeselectedTypefaceSpan == null)
			{
				DeselectedTypefaceSpan = SpannableHelpers.GetTypefaceSpan(context, Resource.Font.MainFont_Regular);
			}
		}
	}
}
