/*
 * Builds a bottom-sheet popup menu from a list of options, one tappable text row per option. Setup
 * inflates the popup layout and hands the inner container to AddMenuOptions, which stacks the rows
 * vertically with ConstraintSet connections and can add a thin separator under each row except the
 * last. Each row comes from BuildTextView, and each separator from BuildSeparator. Tapping a row
 * dismisses the dialog and then passes that option's ActionId to the listener.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Google.Android.Material.BottomSheet;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Droid.Helpers;
using BelteZo.Models.PopupMenu;
using System;
using Color = Android.Graphics.Color;

namespace BelteZo.Droid.Controls
{
	public class BottomSheetDialogEx : BottomSheetDialog
    {
		protected BottomSheetDialogEx(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
		}

		public BottomSheetDialogEx(Context context) : base(context)
        {

		}

		public BottomSheetDialogEx(Context context, int theme) : base(context, theme)
        {
		}

		/// <summary>
		/// Returns false and sets no content when the context or listener is null, or when the
		/// inflater, layout or container cannot be found. A null or empty option list still sets
		/// the content view, with no rows in it.
		/// </summary>
		public bool Setup(Context context, List<PopupMenuOption> options, IPopupMenuDelegate listener, bool useSeparators = true)
        {
			if (context == null || listener == null)
            {
				return false;
            }

			var inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
			if (inflater == null)
            {
				return false;
            }

			var contentView = inflater?.Inflate(Resource.Layout.popup_menu, null);
			if (contentView == null)
			{
				return false;
			}

			var mainMenuContainer = contentView.FindViewById<ConstraintLayout>(Resource.Id.mainMenuContainer);
			if (mainMenuContainer == null)
			{
				return false;
			}

			// Rows are added before SetContentView, so the dialog gets a fully built view.
			AddMenuOptions(context, options, mainMenuContainer, listener, useSeparators);

            var transparentView = contentView.FindViewById<LinearLayout>(Resource.Id.transparentView);
            transparentView?.SetBackgroundColor(Color.Transparent);
            SetContentView(contentView);
			return true;
        }

		private void AddMenuOptions(Context context, List<PopupMenuOption> options, ConstraintLayout mainMenuContainer, IPopupMenuDelegate listener, bool useSeparators)
        {
			// A null list counts as zero options, so the loop does not run.
			var count = options?.Count ?? 0;
			TextView previousTextView = null;
			for (var i = 0; i < count; i ++)
            {
				var option = options[i];
				var textView = BuildTextView(context, option, listener);
				mainMenuContainer.AddView(textView);

				View separator = null;
				// With three options and separators on, rows 0 and 1 each get a separator and the
				// last row gets none.
				if (useSeparators && i < count - 1)
                {
					separator = BuildSeparator(context);
					mainMenuContainer.AddView(separator);
                }

				// Clone copies the constraints already on every child of the container, so ApplyTo
				// keeps the links made in earlier passes and adds this pass's links.
				var constraints = new ConstraintSet();
				constraints.Clone(mainMenuContainer);

				// The first row is pinned to the container's top. With a single option, only this
				// top edge is connected.
				if (previousTextView == null)
                {
					constraints.Connect(textView.Id, ConstraintSet.Top, mainMenuContainer.Id, ConstraintSet.Top, 0);
				}
				else
                {
					// The next row hangs from the previous row's bottom, not from the separator.
					// Only the last row is also tied to the container's bottom, which closes the
					// vertical chain.
					constraints.Connect(textView.Id, ConstraintSet.Top, previousTextView.Id, ConstraintSet.Bottom, 0);
					if (i == count - 1)
                    {
						constraints.Connect(textView.Id, ConstraintSet.Bottom, mainMenuContainer.Id, ConstraintSet.Bottom, 0);
					}
				}

				if (separator != null)
                {
					// The separator's top is tied to the bottom of the row just built.
					constraints.Connect(separator.Id, ConstraintSet.Top, textView.Id, ConstraintSet.Bottom, 0);
				}

                constraints.ApplyTo(mainMenuContainer);
				previousTextView = textView;
			}
        }

		private TextView BuildTextView(Context context, PopupMenuOption option, IPopupMenuDelegate listener)
        {
			// ConstraintSet connects views by Id, so every row gets one. Rows and separators take
			// generated Ids, so no two of them share an Id.
			var textView = new TextView(context)
			{
				Id = View.GenerateViewId(),
				Gravity = GravityFlags.Center,
				LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
			};

			var padding = DisplayHelpers.ConvertDpToPixels(context, 16);
			textView.SetPadding(padding, padding, padding, padding);

			// Cancel options take a separate text colour from all other options.
			var textColorId = option.IsActionCancel ? AppResources.TextMango : Resource.Color.color_7f0600a4;

			var text = SpannableHelpers.GetFormattedText(context, Resource.Font.montserrat_medium, option.ActionTitle, textColorId, 16, false);
			UIHelpers.SetTextFormatted(textView, text);

            textView.Click += (s, args) =>
            {
				// The dialog closes before the listener is notified. Without a listener, the tap
				// only closes the menu.
				Dismiss();
				if (listener == null)
				{
					return;
				}
                TaskUtilities.FireAndForgetSafeAsync(listener.OnPopupMenuOptionSelectedAsync(option.ActionId));
            };

			return textView;
        }

		private View BuildSeparator(Context context)
        {
			// 1 dp is converted to pixels so the divider keeps the same physical thickness on any
			// screen density.
			var dividerHeight = DisplayHelpers.ConvertDpToPixels(context, 1);
			var separator = new View(context)
			{
				Id = View.GenerateViewId(),
				LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, dividerHeight)
			};

			separator.SetBackgroundColor(ResourceHelpers.GetColor(context, Resource.Color.sxoTitleNonSelected));
			return separator;
		}
	}
}
