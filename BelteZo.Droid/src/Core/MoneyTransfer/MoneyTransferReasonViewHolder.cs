/*
 * Binds one purpose-of-transfer row, showing the reason text and a radio icon that reflects its
 * IsSelected flag. The row's bound Data is read both when the controls are set up and when the row
 * is tapped. A tap hands that same reason to the selection command supplied by the adapter.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Droid.Core.MoneyTransfer;

public class MoneyTransferReasonViewHolder : ViewHolderBase
{
    #region Fields

    private TextView _reasonTextView;
    private AppCompatImageView _reasonImageView;
    private IAsyncCommand<MoneyTransferReason> _itemSelectedAsyncCommand;
    private Context _context;

    #endregion

    #region Constructors

    public MoneyTransferReasonViewHolder(Context context, View itemView,
        IAsyncCommand<MoneyTransferReason> itemSelectedCommand) :
        base(itemView)
    {
        _context = context;
        _itemSelectedAsyncCommand = itemSelectedCommand;
    }

    #endregion

    #region Base Override Methods

    protected override void FindControls(View view)
    {
        base.FindControls(view);

        _reasonTextView = view.FindViewById<TextView>(Resource.Id.reasonTextView);
        _reasonImageView = view.FindViewById<AppCompatImageView>(Resource.Id.reasonImageView);
    }

    protected override void SetupControls()
    {
        base.SetupControls();

        // When Data is not a MoneyTransferReason, the row keeps whatever the views already show.
        if (Data is not MoneyTransferReason moneyTransferReason)
        {
            return;
        }

        _reasonTextView.SetText(moneyTransferReason.Reason);
        // Selection is shown only by swapping between the on and off radio drawables.
        _reasonImageView?.SetImageResourceEx(_context,
            moneyTransferReason.IsSelected ? Resource.Drawable.radio_on : Resource.Drawable.radio_off);
    }

    protected override void ClearControls()
    {
        _reasonTextView.ClearText();

        base.ClearControls();
    }

    protected override void Cleanup()
    {
        // The command, text view and context references are dropped so the recycled holder no
        // longer points at them.
        _itemSelectedAsyncCommand = null;
        _reasonTextView = null;
        _context = null;

        base.Cleanup();
    }

    protected override void OnItemViewClick()
    {
        if (Data is not MoneyTransferReason item)
        {
            return;
        }

        // The command runs fire-and-forget; a null command or non-reason Data makes the tap do
        // nothing.
        _itemSelectedAsyncCommand?.ExecuteAsync(item).FireAndForgetSafeAsync();
    }

    #endregion
}
