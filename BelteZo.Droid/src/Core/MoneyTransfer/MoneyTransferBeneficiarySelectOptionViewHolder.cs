/*
 * Shows one navigation option in a list row and runs a shared async command when the row is
 * tapped. FindControls caches the icon, title and subtitle views, which SetupControls then fills
 * from the bound Data, hiding the subtitle when its description is blank. A tap goes through
 * OnItemViewClick, which passes the same bound option to the injected command without awaiting it.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.InputFields;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferBeneficiarySelectOptionViewHolder : ViewHolderBase
    {
        private readonly Context _context;

        private AppCompatImageView _intTransferImageView;
        private TextView _intTransferTitleTextView;
        private TextView _intTransferSubTitleTextView;

        /// <summary>
        /// Supplied by whoever creates the row and may be null; a tap then does nothing.
        /// </summary>
        private readonly IAsyncCommand<NavigationField> _selectNavigationOptionCommand;

        public MoneyTransferBeneficiarySelectOptionViewHolder(Context context, View itemView, IAsyncCommand<NavigationField> selectNavigationOptionCommand) : base(itemView)
        {
            _context = context;
            _selectNavigationOptionCommand = selectNavigationOptionCommand;
        }

        /// <summary>
        /// Only forwards to the base binding; the typed parameter limits callers to NavigationField
        /// values.
        /// </summary>
        public void BindData(NavigationField data)
        {
            base.BindData(data);
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _intTransferImageView = view.FindViewById<AppCompatImageView>(Resource.Id.intTransferImageView);
            _intTransferTitleTextView = view.FindViewById<TextView>(Resource.Id.intTransferTitleTextView);
            _intTransferSubTitleTextView = view.FindViewById<TextView>(Resource.Id.intTransferSubTitleTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The type pattern skips filling the row when Data is null or not a NavigationField,
            // leaving the views as they were.
            if (Data is NavigationField navigationOption)
            {
                _intTransferTitleTextView.SetText(navigationOption.Title);
                // A null, empty or whitespace-only description hides the subtitle: for example, "
                // " hides it and "Fee 5" shows it. The second argument to SetVisible is the same
                // in both branches.
                if (string.IsNullOrWhiteSpace(navigationOption.Description).Equals(false))
                {
                    _intTransferSubTitleTextView.SetVisible(true, false);
                    _intTransferSubTitleTextView.SetText(navigationOption.Description);
                }
                else
                {
                    _intTransferSubTitleTextView.SetVisible(false, false);
                }
                // The icon view is null-conditional, so a layout without the image still gets its
                // title and subtitle filled.
                _intTransferImageView?.SetImageResourceEx(_context, navigationOption.IconUrl);
            }
        }

        protected override void OnItemViewClick()
        {
            if (Data is NavigationField navigationOption)
            {
                // The command's task goes to FireAndForgetSafeAsync instead of being awaited, so
                // the click handler returns at once.
                _selectNavigationOptionCommand?.ExecuteAsync(navigationOption).FireAndForgetSafeAsync();
            }
        }
    }
}
