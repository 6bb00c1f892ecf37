/*
 * Feeds the category grid. Each row is inflated from item_bill_payment, resized to a fixed cell,
 * and wrapped in a SelectCategoryViewHolder that receives the select command and, on bind, the
 * category at its position. SetData replaces the list and command and redraws; Dispose drops the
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

public class SelectCategoryAdapter : RecyclerView.Adapter
{
    #region Fields

    private IAsyncCommand<Category> _itemSelectedAsyncCommand;
    private IReadOnlyList<Category> _categories;
    private readonly int _cellSize;
    /// <summary>
    /// Extra pixels added to each cell's height on top of the square cell size.
    /// </summary>
    private int _bottomPadding = 24;
    private Context _context;

    #endregion
    #region Properties

    public override int ItemCount => _categories?.Count ?? 0;

    #endregion
    #region Constructor/Destructor

    public SelectCategoryAdapter(Context context, int cellSize)
    {
        _context = context;
        _cellSize = cellSize;
    }

    /// <summary>
    /// This constructor leaves _context null and _cellSize zero.
    /// </summary>
    public SelectCategoryAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _itemSelectedAsyncCommand = null;
            _categories = null;
            _context = null;
        }
        base.Dispose(disposing);
    }


    #endregion
    #region Base Overrides

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // A null list counts as zero rows, so every position is ignored until SetData supplies
        // data.
        if (position < 0 || position >= ItemCount)
        {
            return;
        }

        if (holder is SelectCategoryViewHolder viewHolder)
        {
            viewHolder.BindData(_categories[position]);
        }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        View itemView = LayoutInflater.From(_context)?.Inflate(Resource.Layout.item_bill_payment, parent, false);
        ViewGroup.LayoutParams layoutParams = itemView.LayoutParameters;
        // Layout params are in pixels: with a cell size of 239, the item becomes 239 wide and 239
        // + 24 = 263 tall.
        layoutParams.Height = _cellSize + _bottomPadding;
        layoutParams.Width = _cellSize;

        itemView.LayoutParameters = layoutParams;

        // Each holder keeps the command set at the time it was created.
        return new SelectCategoryViewHolder(_context, itemView, _itemSelectedAsyncCommand);
    }

    #endregion
    #region Event Handlers



    #endregion
    #region Control Events



    #endregion
    #region Methods

    public void SetData(IReadOnlyList<Category> categories, IAsyncCommand<Category> selectItemAsyncCommand)
    {
        _categories = categories;
        _itemSelectedAsyncCommand = selectItemAsyncCommand;
        NotifyDataSetChanged();
    }
    #endregion
    #region Utility



    #endregion
}
