/*
 * Feeds a list of providers. Each row is inflated from item_bill_payment_provider and wrapped in a
 * SelectProviderViewHolder that carries the select command, and each bind hands over the provider
 * at that position. SetData replaces the list and command and redraws all rows; Dispose drops the
 * list, command and context.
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

public class SelectProviderAdapter : RecyclerView.Adapter
{
    #region Fields

    private IAsyncCommand<BillPaymentProvider> _itemSelectedAsyncCommand;
    private IReadOnlyList<BillPaymentProvider> _providers;
    private Context _context;

    #endregion
    #region Properties

    /// <summary>
    /// Zero while no list is set or after disposal.
    /// </summary>
    public override int ItemCount => _providers?.Count ?? 0;

    #endregion
    #region Constructor/Destructor

    public SelectProviderAdapter(Context context)
    {
        _context = context;
    }

    /// <summary>
    /// This constructor leaves _context null.
    /// </summary>
    public SelectProviderAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _itemSelectedAsyncCommand = null;
            _providers = null;
            _context = null;
        }
        base.Dispose(disposing);
    }

    #endregion
    #region Base Overrides

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Guards the index into _providers, covering positions left over from an older, longer
        // list.
        if (position < 0 || position >= ItemCount)
        {
            return;
        }

        if (holder is SelectProviderViewHolder viewHolder)
        {
            viewHolder.BindData(_providers[position]);
        }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        // attachToRoot is false because the RecyclerView attaches the row itself; parent only
        // supplies the layout params.
        View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_bill_payment_provider, parent, false);
        // The command is captured now; later SetData calls do not update holders that already
        // exist.
        return new SelectProviderViewHolder(_context, itemView, _itemSelectedAsyncCommand);
    }

    #endregion
    #region Event Handlers



    #endregion
    #region Control Events



    #endregion
    #region Methods

    public void SetData(IReadOnlyList<BillPaymentProvider> providers, IAsyncCommand<BillPaymentProvider> selectItemAsyncCommand)
    {
        _providers = providers;
        _itemSelectedAsyncCommand = selectItemAsyncCommand;
        NotifyDataSetChanged();
    }

    #endregion
    #region Utility



    #endregion
}
