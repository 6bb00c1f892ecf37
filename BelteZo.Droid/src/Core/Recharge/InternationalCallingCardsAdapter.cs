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
/// Represents an adapter used to set international calling cards.
/// </summary>
public class InternationalCallingCardsAdapter : RecyclerView.Adapter
{
    // Field representing the asynchronous command Invoked when any item in the list is selected by the user.
    private IAsyncCommand<MobileRechargeProduct>? _itemSelectedAsyncCommand;
    // Field representing a read only list of international Calling cards.
    private IReadOnlyList<MobileRechargeProduct>? _cards;
    // Field representing the context of the activity or application in which the adapter was created.
    private Context? _context;
    /// <summary>
    /// Gets the number of items in the dataset managed by the adapter.
    /// </summary>
    public override int ItemCount => _cards?.Count ?? 0;
    /// <summary>
    /// Initializes a new instance of <see cref="InternationalCallingCardsAdapter"/>.
    /// </summary>
    /// <param name="context">The context in which the adapter is running.</param>
    public InternationalCallingCardsAdapter(Context context)
    {
        _context = context;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="InternationalCallingCardsAdapter"/> class.
    /// </summary>
    /// <param name="javaReference">The JNI object reference.</param>
    /// <param name="transfer">The JNI handle ownership.</param>
    public InternationalCallingCardsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
    /// <summary>
    /// Binds data to a view holder.
    /// </summary>
    /// <param name="holder">The view holder to bind the data to.</param>
    /// <param name="position">The position in the dataset to insert the new item.</param>
    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Positions outside the current list are skipped, so a bind that arrives after the list
        // shrank does nothing instead of throwing.
        if (position >= 0 && position < ItemCount && holder is InternationalCallingCardViewHolder cardsViewHolder)
        {
            cardsViewHolder.BindData(_cards![position]);
        }
    }
    /// <summary>
    /// Creates a view holder for a given recycler view.
    /// </summary>
    /// <param name="parent">The parent view.</param>
    /// <param name="viewType">The type of the view.</param>
    /// <returns>A view holder containing an international calling card view.</returns>
    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        var cardView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.International_Calling_Card_View, parent, false);
        // Holders capture the command that was current when they were created; a command passed to
        // SetData later reaches only holders created after it.
        return new InternationalCallingCardViewHolder(cardView!, _itemSelectedAsyncCommand!);
    }
    /// <summary>
    /// Sets the data to of the adapter and updates the view.
    /// </summary>
    /// <param name="cards">The calling cards data.</param>
    /// <param name="selectItemAsyncCommand">The delegate to use when an item in the adapter is selected.</param>
    public void SetData(IReadOnlyList<MobileRechargeProduct>? cards, IAsyncCommand<MobileRechargeProduct>? selectItemAsyncCommand)
    {
        _cards = cards;
        _itemSelectedAsyncCommand = selectItemAsyncCommand;
        // The whole list is redrawn on every SetData call, with no per-item change tracking.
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
            // Dropping the list and command here lets them be collected while the Java peer may
            // still be alive.
            _itemSelectedAsyncCommand = null;
            _cards = null;
        }
        base.Dispose(disposing);
    }
}
