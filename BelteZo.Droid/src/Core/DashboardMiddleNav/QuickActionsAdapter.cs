/*
 * Shows quick action tiles in a RecyclerView and forwards taps on them to a command that arrives
 * with the data. SetData stores the item list and the command, then redraws every row.
 * OnCreateViewHolder sizes each new tile from the cell size and hands it that command.
 * QuickActionsViewHolder then binds an icon, description, tag and busy spinner from its item.
 * SetIsBusy changes one item's busy flag by deeplink and redraws only that row, so the spinner
 * follows the flag. The adapter and its holders share the context and the command, but only the
 * adapter holds the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models.QuickActions;

namespace BelteZo.Droid.Core.DashboardMiddleNav
{
    /// <summary>
    /// Adapter for <see cref="QuickActionsViewHolder"/>.
    /// </summary>
    public class QuickActionsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Set only through SetData and read when each holder is created, so holders made before a
        /// SetData call keep the command they were given.
        /// </summary>
        private IAsyncCommand<QuickActionItem> _selectQuickActionAsyncCommand;

        /// <summary>
        /// Width of each tile in pixels, and also the base of its height.
        /// </summary>
        private int _cellSize;
        private int _bottomPadding = 18; // bottom padding for the missing title label
        private Context _context;

        /// <summary>
        /// This is zero while no list has been set or after Dispose, which keeps the bind and
        /// SetIsBusy loops away from a null list.
        /// </summary>
        public override int ItemCount => _quickActions?.Count ?? 0;

        private IReadOnlyList<QuickActionItem> _quickActions;

        public QuickActionsAdapter(Context context, int cellSize)
        {
            _context = context;
            _cellSize = cellSize;
        }

        public QuickActionsAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Skips positions outside the list and holders not derived from ViewHolderBase; otherwise
        /// passes the item at that position to BindData.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (position >= 0 && position < ItemCount)
            {
                if (holder is ViewHolderBase viewHolder)
                {
                    viewHolder.BindData(_quickActions?.ElementAt(position));
                }
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            // Inflates against parent without attaching to it, so RecyclerView can add the view
            // itself.
            var itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_view_quickactions, parent, false);

            // Set the new size
            var layoutParams = itemView.LayoutParameters;
            // For example, a cell size of 100 gives a tile 100 wide and 118 high.
            layoutParams.Height = _cellSize + _bottomPadding;
            layoutParams.Width = _cellSize;
            itemView.LayoutParameters = layoutParams;

            // The holder keeps the command that is current at this moment.
            return new QuickActionsViewHolder(_context, itemView, _selectQuickActionAsyncCommand);
        }

        /// <summary>
        /// Sets the data for the adapter.
        /// </summary>
        /// <param name="quickActions">Collection of quick actions</param>
        public void SetData(IReadOnlyList<QuickActionItem> quickActions, IAsyncCommand<QuickActionItem> selectQuickActionAsyncCommand)
        {
            // The command is stored before notifying, so holders created by the following redraw
            // receive it.
            _selectQuickActionAsyncCommand = selectQuickActionAsyncCommand;
            _quickActions = quickActions;

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Finds the first item whose Deeplink equals the given one, sets its IsBusy flag and
        /// rebinds just that row. Later items with the same deeplink are left unchanged, and an
        /// unknown deeplink or an empty list does nothing. The flag is written on the item object
        /// in the list itself.
        /// </summary>
        internal void SetIsBusy(string deeplink, bool isBusy)
        {
            for (int i = 0; i < ItemCount; i++)
            {
                if (_quickActions[i].Deeplink == deeplink)
                {
                    _quickActions[i].IsBusy = isBusy;

                    NotifyItemChanged(i);

                    return;
                }
            }
        }

        /// <summary>
        /// Managed disposal drops the list and context references, after which ItemCount reports
        /// zero.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _quickActions = null;
                _context = null;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// ViewHolder for adapter <see cref="QuickActionsAdapter"/>.
    /// </summary>
    public class QuickActionsViewHolder : ViewHolderBase
    {
        private Context _context;

        private TextView _quickActionDescriptionTextView;
        private TextView _quickActionTagTextView;
        private AppCompatImageView _quickActionImageView;

        public ElriFen _busySpinner;

        private IAsyncCommand<QuickActionItem> _selectQuickActionAsyncCommand;

        /// <summary>
        /// Keeps the context for resource lookups and image loading, and keeps the command that
        /// runs on tap.
        /// </summary>
        public QuickActionsViewHolder(Context context, View itemView, IAsyncCommand<QuickActionItem> selectQuickActionAsyncCommand) : base(itemView)
        {
            _context = context;
            _selectQuickActionAsyncCommand = selectQuickActionAsyncCommand;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _quickActionDescriptionTextView = view.FindViewById<TextView>(Resource.Id.quickActionDescriptionTextView);
            _quickActionTagTextView = view.FindViewById<TextView>(Resource.Id.quickActionTagTextView);
            _quickActionImageView = view.FindViewById<AppCompatImageView>(Resource.Id.quickActionImageView);
            _busySpinner = view.FindViewById<ElriFen>(Resource.Id.busySpinner);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Only QuickActionItem data is drawn; other data leaves the views as they were.
            if (Data is QuickActionItem quickActionItem)
            {
                // quick action image 
                if ((string.IsNullOrWhiteSpace(quickActionItem?.IconUrl)))
                {
                    var drawableId = ResourceHelpers.GetDrawableIdByDrawableName(_context, "dashboard_cards_quickactions_none");
                    _quickActionImageView?.SetImageResource(drawableId);
                }
                else
                {
                    // Zero is passed for both drawable arguments of SetImageResourceEx, so this
                    // call names no bundled drawable.
                    var drawableId = 0;

                    _quickActionImageView?.SetImageResourceEx(_context, quickActionItem?.IconUrl, ImageUrlTypes.Url, drawableId, drawableId, false);
                }

                _quickActionDescriptionTextView?.SetText(quickActionItem.Description);
                // The tag view is hidden when the tag is empty or whitespace, so only a real tag
                // shows.
                _quickActionTagTextView?.SetVisible(!string.IsNullOrWhiteSpace(quickActionItem.Tag));
                _quickActionTagTextView?.SetText(quickActionItem.Tag);

                // Shows the flag that QuickActionsAdapter.SetIsBusy sets.
                _busySpinner?.Show(quickActionItem.IsBusy);
            }
        }
        /// <summary>
        /// Casts Data to QuickActionItem and starts the command without awaiting it; nothing runs
        /// when the holder has no command.
        /// </summary>
        protected override void OnItemViewClick()
        {
            // quick action selection
            _selectQuickActionAsyncCommand?.ExecuteAsync((QuickActionItem)Data)?.FireAndForgetSafeAsync();
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            _quickActionDescriptionTextView?.ClearText();
        }

        /// <summary>
        /// After the base cleanup, releases the command and the description view references.
        /// </summary>
        protected override void Cleanup()
        {
            base.Cleanup();

            _selectQuickActionAsyncCommand = null;
            _quickActionDescriptionTextView = null;
        }
    }
}
