/*
 * Renders one option row in the NOL options list and turns a tap into a call to an async selection
 * command. The overrides split the work. FindControls looks up the image and title views, and
 * SetupControls fills them from Data. ClearControls empties the title, and Cleanup drops every
 * reference. The command and context come from the adapter's constructor call.
 */
using Android.Content;
using Android.Views;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.BillPayments;

namespace BelteZo.Droid.Core.NOL
{
    /// <summary>
    /// One row of the options list. Only the AddNewBiller option gets a title and an icon; other values
    /// show empty text and image resource 0.
    /// </summary>
    public class NolRechargeOptionsViewHolder : ViewHolderBase
    {
        #region Private properties

        AppCompatImageView _billPaymentsOptionImageView;

        Android.Widget.TextView _optionTitleTextView;

        Context _context;

        IAsyncCommand<BillPaymentsOptionType> _itemSelectedAsyncCommand;

        #endregion

        #region Constructors

        public NolRechargeOptionsViewHolder(Context context, View itemView, IAsyncCommand<BillPaymentsOptionType> itemSelectedAsyncCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedAsyncCommand;
        }

        #endregion

        #region Overridden methods

        protected override void OnItemViewClick()
        {
            // Read into a local so that the null check and the call use the same reference even if
            // Cleanup clears the field in between.
            var itemSelectedAsyncCommand = _itemSelectedAsyncCommand;
            if (itemSelectedAsyncCommand == null)
            {
                return;
            }

            // Data must hold a boxed BillPaymentsOptionType; the cast throws for anything else,
            // including null. The returned task is handed to FireAndForgetSafeAsync rather than
            // awaited.
            TaskUtilities.FireAndForgetSafeAsync(itemSelectedAsyncCommand.ExecuteAsync((BillPaymentsOptionType)Data));
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _billPaymentsOptionImageView = view.FindViewById<AppCompatImageView>(Resource.Id.billPaymentsOptionsImageView);

            _optionTitleTextView = view.FindViewById<Android.Widget.TextView>(Resource.Id.optionTitleTextView);
        }

        protected override void ClearControls()
        {
            base.ClearControls();

            // Only the title is cleared; the image keeps its last resource until the next
            // SetupControls.
            UIHelpers.ClearText(_optionTitleTextView);
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;

            _billPaymentsOptionImageView = null;

            _optionTitleTextView = null;

            _context = null;

            base.Cleanup();
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Stays empty for any option other than AddNewBiller.
            var titleText = string.Empty;

            // If Data is not an option type, neither the title nor the image is touched, so a
            // reused row keeps what it showed before.
            if (Data is BillPaymentsOptionType billPaymentsOptionType)
            {
                if (billPaymentsOptionType == BillPaymentsOptionType.AddNewBiller)
                {
                    titleText = LocalizationHelpers.GetString("Nol_AddNolAccount");
                }

                // The title is written even when empty, which overwrites text left from an earlier
                // binding of a reused row.
                if (_optionTitleTextView != null)
                {
                    UIHelpers.SetText(_optionTitleTextView, titleText);
                }

                SetupImageView(billPaymentsOptionType);
            }
        }
        #endregion

        #region Helper methods

        private void SetupImageView(BillPaymentsOptionType optionType)
        {
            if (_billPaymentsOptionImageView == null)
            {
                return;
            }

            var resourceId = 0;

            if (optionType == BillPaymentsOptionType.AddNewBiller)
            {
                resourceId = Resource.Drawable.nol_icon;
            }

            // The context stored from the adapter is passed along with the resource id, and 0 is
            // passed for every option except AddNewBiller.
            _billPaymentsOptionImageView?.SetImageResourceEx(_context, resourceId);
        }

        #endregion
    }
}
