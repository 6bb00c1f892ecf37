/*
 * Adapts a read-only list of transfer reasons for a RecyclerView. SetData stores the list and the
 * selection command together, then triggers a full rebind. Each view holder gets the command that
 * is current when the holder is created. The item count comes from the stored list and is zero
 * until SetData supplies a non-null one.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Base.Utilities;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.MoneyTransfer;

public class MoneyTransferReasonsAdapter : RecyclerView.Adapter
{
    #region Fields

    private IAsyncCommand<MoneyTransferReason> _itemSelectedAsyncCommand;
    private IReadOnlyList<MoneyTransferReason> _securityQuestions;
    private Context _context;

    #endregion

    #region Properties

    public override int ItemCount =>
        _securityQuestions?.Count ?? 0;

    #endregion

    #region Constructors

    public MoneyTransferReasonsAdapter(Context context)
    {
        _context = context;
    }

    public MoneyTransferReasonsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
        transfer)
    {
    }

    #endregion

    #region Adapter Methods

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Positions outside the list, and holders of any other type, are ignored rather than
        // bound.
        if ((position >= 0) && (position < ItemCount) && holder is MoneyTransferReasonViewHolder viewHolder)
        {
            viewHolder.BindData(_securityQuestions[position]);
        }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.MoneyTransferReasonItemView, parent, false);
        // The holder keeps this command for its lifetime; a later SetData with another command
        // does not reach holders created earlier.
        return new MoneyTransferReasonViewHolder(_context, view!, _itemSelectedAsyncCommand);
    }

    public void SetData(IReadOnlyList<MoneyTransferReason> securityQuestions,
        IAsyncCommand<MoneyTransferReason> selectItemAsyncCommand)
    {
        _securityQuestions = securityQuestions;
        _itemSelectedAsyncCommand = selectItemAsyncCommand;

        // A full data-set change is reported because the whole list may have been replaced.
        NotifyDataSetChanged();
    }

    #endregion

    #region Event Handlers

    protected override void Dispose(bool disposing)
    {
        // References are cleared only on an explicit dispose, not when the finalizer path passes
        // false.
        if (disposing)
        {
            _itemSelectedAsyncCommand = null;
            _securityQuestions = null;
            _context = null;
        }

        base.Dispose(disposing);
    }

    #endregion
}
