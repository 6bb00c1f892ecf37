/*
 * RecyclerView adapter that shows a list of ValuePropsBenefit items, each in a
 * ValuePropsQuavoZoViewHolder inflated from raw_value_props_item_quavozo. SetData replaces the
 * list and redraws every row, and an unset list counts as zero rows.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Base;
using BelteZo.Models.QuavoZo;
using System;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.QuavoZo;

public class ValuePropsQuavoZoAdapter : RecyclerView.Adapter
{
    private Context _context;
    private IReadOnlyList<ValuePropsBenefit> _valuePropsBenefit;

   public ValuePropsQuavoZoAdapter(Context context)
    {
        _context = context;
    }

    /// <summary>
    /// Constructor for wrapping an existing Java object. It leaves _context unset.
    /// </summary>
    public ValuePropsQuavoZoAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public override int ItemCount
        => _valuePropsBenefit?.Count ?? 0;

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Positions outside the list are skipped. Every other holder gets the item at its position
        // as Data.
        if (position >= 0 && position < ItemCount)
            if (holder is ViewHolderBase vHolder)
                vHolder.BindData(_valuePropsBenefit?[position]);
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.raw_value_props_item_quavozo, parent, false);

        return new ValuePropsQuavoZoViewHolder(_context, view);
    }

    public void SetData(List<ValuePropsBenefit> valuePropsBenefit)
    {
        _valuePropsBenefit = valuePropsBenefit;

        NotifyDataSetChanged();
    }

    /// <summary>
    /// The list is dropped only on explicit disposal, after which ItemCount reports 0.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _valuePropsBenefit = null;

        base.Dispose(disposing);
    }
}
