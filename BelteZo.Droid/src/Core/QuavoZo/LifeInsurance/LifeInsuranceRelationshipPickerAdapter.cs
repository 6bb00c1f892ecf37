/*
 * RecyclerView adapter that lists relationship options as single-choice rows. SetData stores the
 * list and the command to run when a row is chosen. Each created view holder holds this adapter,
 * so its click comes back through OnItemSelected. That method moves the selected index, redraws
 * the old and new rows so that only one binds as checked, and then runs the command with the
 * chosen item.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Models.QuavoZo;
using System;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.QuavoZo.LifeInsurance;

public class LifeInsuranceRelationshipPickerAdapter : RecyclerView.Adapter
{
    private readonly Context _context;
    private IAsyncCommand<LifeInsuranceRelationshipQuavoZoResponse> _itemSelectedAsyncCommand;
    private IReadOnlyList<LifeInsuranceRelationshipQuavoZoResponse> _relationships;
    /// <summary>
    /// A value of -1 means that no row is selected. OnBindViewHolder compares every position
    /// against this value.
    /// </summary>
    private int _selectedPosition = -1;
    public override int ItemCount
        => _relationships?.Count ?? 0;

    public LifeInsuranceRelationshipPickerAdapter(Context context)
    {
        _context = context;
    }

    /// <summary>
    /// Constructor for wrapping an existing Java object. On this path _context stays unset.
    /// </summary>
    public LifeInsuranceRelationshipPickerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Positions outside the list, and holders of another type, are left unbound.
        if (position >= 0 && position < ItemCount)
            if (holder is LifeInsuranceRelationshipPickerViewHolder vHolder && _relationships?[position] is LifeInsuranceRelationshipQuavoZoResponse relationship)
            {
                vHolder.BindData(relationship);
                vHolder.SetImageChecked(position == _selectedPosition); // Set initial selected state
            }
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        var view = LayoutInflater.From(_context)?.Inflate(Resource.Layout.raw_nominee_relationship_item, parent, false);

        // The holder gets the command that is set at creation time, so SetData should run before
        // rows are created.
        return new LifeInsuranceRelationshipPickerViewHolder(this, _itemSelectedAsyncCommand, view);
    }

    public void SetData(IReadOnlyList<LifeInsuranceRelationshipQuavoZoResponse> relationships, IAsyncCommand<LifeInsuranceRelationshipQuavoZoResponse> selectRelationshipAsyncCommand)
    {
        _relationships = relationships;
        _itemSelectedAsyncCommand = selectRelationshipAsyncCommand;

        // Every row is redrawn. The selected index is not reset, so the same position stays
        // checked in the new list.
        NotifyDataSetChanged();
    }

    public async void OnItemSelected(LifeInsuranceRelationshipQuavoZoResponse relationship, int position)
    {
        // Example: with row 2 checked and row 5 tapped, rows 2 and 5 are redrawn and only row 5
        // binds as checked. On the first tap the previous index is -1.
        int previousSelectedPosition = _selectedPosition;
        _selectedPosition = position;

        NotifyItemChanged(previousSelectedPosition);
        NotifyItemChanged(_selectedPosition);

        // This is an async void method, so the click that calls it returns before the command
        // finishes.
        await _itemSelectedAsyncCommand.ExecuteAsync(relationship);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _relationships = null;

        base.Dispose(disposing);
    }
}
