using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Models.Api.Products;

namespace BelteZo.Droid.Core.Recharge;
/// <summary>
/// Represents an adapter used to set list of Transaction amounts.
/// </summary>
public class TransactionAmountAdapter : RecyclerView.Adapter
{
    // Field representing the asynchronous command Invoked when any item in the list is selected by the user.
    private IAsyncCommand<MobileRechargeProduct>? _itemSelectedAsyncCommand;
    // Field representing a read only list of Data bundle amounts.
    private IReadOnlyList<MobileRechargeProduct>? _amounts;
    // Field representing the cell size.
    private readonly int _cellSize;
    // Field representing the context of the activity or application in which the adapter was created.
    private Context? _context;

    /// <summary>
    /// Gets the number of items in the dataset managed by the adapter.
    /// </summary>
    public override int ItemCount => _amounts?.Count ?? 0;
    /// <summary>
    /// Initializes a new instance of <see cref="TransactionAmountAdapter"/>.
    /// </summary>
    /// <param name="context">The context in which the adapter is running.</param>
    /// <param name="cellSize">The cell size.</param>
    public TransactionAmountAdapter(Context context, int cellSize)
    {
        _context = context;
        _cellSize = cellSize;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="TransactionAmountAdapter"/> class.
    /// </summary>
    /// <param name="javaReference">The JNI object reference.</param>
    /// <param name="transfer">The JNI handle ownership.</param>
    public TransactionAmountAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
    /// <summary>
    /// Binds data to a view holder.
    /// </summary>
    /// <param name="holder">The view holder to bind the data to.</param>
    /// <param name="position">The position in the dataset to insert the new item.</param>
    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Out-of-range positions and holders of another type are ignored.
        if (position >= 0 && position < ItemCount && holder is TransactionAmountViewHolder amountViewHolder)
        {
            amountViewHolder.BindData(_amounts![position]);
        }
    }
    /// <summary>
    /// Creates a view holder for a given recycler view.
    /// </summary>
    /// <param name="parent">The parent view.</param>
    /// <param name="viewType">The type of the view.</param>
    /// <returns>A view holder containing an data bundle amount view.</returns>
    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        var rechargeView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.Amount_View, parent, false);
        // The inflated cell is forced to be a square of _cellSize pixels on both sides, for
        // example 120 by 120, whatever the layout file sets.
        var param = rechargeView!.LayoutParameters;
        param.Height = _cellSize;
        param.Width = _cellSize;
        rechargeView.LayoutParameters = param;
        // Holders keep the command that was current when they were created.
        return new TransactionAmountViewHolder(rechargeView, _itemSelectedAsyncCommand);
    }
    /// <summary>
    /// Sets the data to of the adapter and updates the view.
    /// </summary>
    /// <param name="amountDatas">The amount data.</param>
    /// <param name="selectItemAsyncCommand">The delegate to use when an item in the adapter is selected.</param>
    public void SetData(IReadOnlyList<MobileRechargeProduct>? amountDatas, IAsyncCommand<MobileRechargeProduct>? selectItemAsyncCommand)
    {
        _amounts = amountDatas;
        _itemSelectedAsyncCommand = selectItemAsyncCommand;
        // The whole grid is redrawn on every SetData call.
        NotifyDataSetChanged();
    }
    /// <summary>
    /// Performs necessary cleanup operations.
    /// </summary>
    /// <param name="disposing">True if the method Is being called from the Dispose() method Or false if being called from the Finalize() method.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _itemSelectedAsyncCommand = null;
            _amounts = null;
            // The context is cleared too, so OnCreateViewHolder must not run after disposal.
            _context = null;
        }
        base.Dispose(disposing);
    }
}
