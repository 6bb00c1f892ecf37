/*
 * Holds the transfer rows in one list that SetData replaces and AddBatch extends, each followed by
 * a full NotifyDataSetChanged. SetData also stores the selection command and the destination that
 * every view holder created afterwards receives. The destination alone picks the row layout, and
 * binding passes each row's cell view model to its holder.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Core.MoneyTransfer.DirectTransfer;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.MoneyTransfer;

/// <summary>
/// Rows of past transfers. Direct (C3ToC3) transfers use the direct transfer row, every other
/// destination the money transfer row. Later pages are appended with AddBatch.
/// </summary>
public class MoneyTransferHistoryAdapter : RecyclerView.Adapter
{
    #region Fields

    /// <summary>
    /// Readonly and never null; SetData and Dispose empty it in place rather than replacing it.
    /// </summary>
    private readonly List<MoneyTransferCellViewModel> _transfers = new List<MoneyTransferCellViewModel>();
    private IAsyncCommand<MoneyTransferCellViewModel> _itemSelectedAsyncCommand;
    private MoneyTransferDestination _destination;
    private Context _context;

    #endregion

    #region Properties

    public override int ItemCount => _transfers.Count;

    #endregion

    #region Constructors

    public MoneyTransferHistoryAdapter(Context context)
    {
        _context = context;
    }

    /// <summary>
    /// Context stays null on this path; only the other constructor sets it.
    /// </summary>
    public MoneyTransferHistoryAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    #endregion

    #region Adapter Methods

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Positions outside the list are ignored, and a holder that is not a ViewHolderBase binds
        // nothing.
        if (position >= 0 && position < ItemCount)
        {
            (holder as ViewHolderBase)?.BindData(_transfers[position]);
        }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        // viewType is ignored, so the destination stored by the last SetData decides the layout
        // for the whole list.
        if (_destination == MoneyTransferDestination.C3ToC3)
        {
            var directTransferView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.Cell_DirectTransfer, parent, false);
            return new DirectTransferHistoryViewHolder(_context, directTransferView!, _itemSelectedAsyncCommand);
        }

        var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.Cell_MoneyTransfer, parent, false);
        return new MoneyTransferHistoryViewHolder(_context, view!, _itemSelectedAsyncCommand);
    }

    public void SetData(IEnumerable<MoneyTransferCellViewModel> transfers,
        IAsyncCommand<MoneyTransferCellViewModel> selectItemAsyncCommand,
        MoneyTransferDestination destination)
    {
        _transfers.Clear();
        // A null sequence leaves the list empty, and the command and destination are still stored.
        if (transfers != null)
        {
            _transfers.AddRange(transfers);
        }

        _itemSelectedAsyncCommand = selectItemAsyncCommand;
        _destination = destination;

        NotifyDataSetChanged();
    }

    public void AddBatch(IEnumerable<MoneyTransferCellViewModel> transfers)
    {
        if (transfers == null)
        {
            return;
        }

        // Rows are appended after the existing ones. The full refresh redraws every row, not only
        // the new range.
        _transfers.AddRange(transfers);

        NotifyDataSetChanged();
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // References are released only on an explicit Dispose; the finalizer path leaves them
            // to the base.
            _itemSelectedAsyncCommand = null;
            _transfers.Clear();
            _context = null;
        }

        base.Dispose(disposing);
    }
}
