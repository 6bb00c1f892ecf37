/*
 * Feeds a RecyclerView with a list of billers, one BillPaymentsBillerViewHolder per row inflated
 * from item_biller. SetData swaps in the list together with the select and delete commands and
 * then asks the view to redraw, so holders created afterwards get those commands. Each bind hands
 * the biller at that position to its holder.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Runtime;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Models.BillPayments;

namespace BelteZo.Droid.Core.BillPayments;

public class BillPaymentsBillerAdapter : RecyclerView.Adapter
{
    #region Fields

    private IAsyncCommand<Biller> _itemSelectedAsyncCommand;
    private IAsyncCommand<Biller> _itemDeletedAsyncCommand;
    private IReadOnlyList<Biller> _billers;
    private Context _context;

    #endregion
    #region Properties

    /// <summary>
    /// A null list, before SetData or after disposal, counts as zero rows.
    /// </summary>
    public override int ItemCount => _billers?.Count ?? 0;

    #endregion
    #region Constructor/Destructor

    public BillPaymentsBillerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public BillPaymentsBillerAdapter(Context context)
    {
        _context = context;
    }

    #endregion
    #region Base Overrides

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Positions outside the current list are ignored, so a stale position after a shorter list
        // has been set does no indexing.
        if (position < 0 || position >= ItemCount)
        {
            return;
        }

        if (holder is BillPaymentsBillerViewHolder viewHolder)
        {
            viewHolder.BindData(_billers[position]);
        }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_biller, parent, false);
        // The holder keeps the commands present at this moment; a later SetData with other
        // commands does not reach holders that already exist.
        return new BillPaymentsBillerViewHolder(_context, itemView, _itemSelectedAsyncCommand, _itemDeletedAsyncCommand);
    }

    #endregion
    #region Event Handlers



    #endregion
    #region Control Events



    #endregion
    #region Methods

    public void SetData(IReadOnlyList<Biller> billers, IAsyncCommand<Biller> selectItemAsyncCommand, IAsyncCommand<Biller> deleteItemAsyncCommand)
    {
        _billers = billers;
        _itemSelectedAsyncCommand = selectItemAsyncCommand;
        _itemDeletedAsyncCommand = deleteItemAsyncCommand;
        NotifyDataSetChanged();
    }
    
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _itemSelectedAsyncCommand = null;
            _billers = null;
        }
        base.Dispose(disposing);
    }
    #endregion
    #region Utility



    #endregion
}
