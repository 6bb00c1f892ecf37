/*
 * Shows one accepted dropdown value as a text row and, on tap, passes that option to the selection
 * command supplied by the adapter. Display and click both act only when the bound data is a
 * DropdownOption.
 */
namespace BelteZo.Droid.Core.MoneyTransfer
{
    using AndroidX.RecyclerView.Widget;
    using BelteZo.Base.Commands;
    using BelteZo.Base.Utilities;
    using BelteZo.Droid.Base;
    using BelteZo.Droid.Helpers;
    using BelteZo.Models.InputFields;
    using Android.Content;
    using Android.Views;
    using Android.Widget;

    public class MoneyTransferBeneficiaryDetailsListItemViewHolder : ViewHolderBase
    {
        private Context _context;
        private IAsyncCommand<DropdownOption> _itemSelectedAsyncCommand;
        private TextView _listItemTextView;

        public MoneyTransferBeneficiaryDetailsListItemViewHolder(Context context, View itemView, IAsyncCommand<DropdownOption> itemSelectedCommand)
            : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        public void BindData(string data)
        {
            // A null string is replaced with an empty one before it reaches the base binding.
            base.BindData(data ?? string.Empty);
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _listItemTextView = view.FindViewById<TextView>(Resource.Id.tvListItem);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Text is set only for DropdownOption data, so other bound data leaves the TextView
            // unchanged.
            if (Data is DropdownOption option)
            {
                _listItemTextView.SetText(option.DisplayValue!);
            }
        }

        protected override void OnItemViewClick()
        {
            if (Data is DropdownOption option)
            {
                // The command is started without being awaited, so the click handler returns at
                // once.
                _itemSelectedAsyncCommand?.ExecuteAsync(option).FireAndForgetSafeAsync();
            }
        }
    }
}
